using System;
using bririlin.unity.ui;
using bririlin.unity.util;
using java.io;
using java.util;
using data;
using game;
using form;
using battle;

namespace data
{
	public class ChipModel : BaseData
	{
		public static int TYPE_ROAD;

		public static int ATTR_WORKER;

		public int upkeep_;

		public int[][][] depthLayers_;

		public int frame_;

		public int seb_;

		public int sizeWidth_;

		public int sizeHeight_;

		public void NewGame()
		{
			throw new NotImplementedException();
		}

		public bool Check(int flag)
		{
			throw new NotImplementedException();
		}

		public void Serialize(ByteArrayOutputStream os)
		{
			throw new NotImplementedException();
		}

		public void Deserialize(ByteArrayInputStream s)
		{
			throw new NotImplementedException();
		}

		public int GetWidthNum(int frame)
		{
			throw new NotImplementedException();
		}

		public int GetHeightNum(int frame)
		{
			throw new NotImplementedException();
		}

		public ResourceManager GetResource()
		{
			throw new NotImplementedException();
		}

		public Seb GetSeb()
		{
			throw new NotImplementedException();
		}
	}
}
