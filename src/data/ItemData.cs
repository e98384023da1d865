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
	public class ItemData : BaseData
	{
		public int stock_;

		public int category_;

		public int icon_;

		public int shot_;

		public int state_;

		public int[] equipSpecial_;

		public bool Check(int flag)
		{
			throw new NotImplementedException();
		}

		public void NewGame()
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
	}
}
