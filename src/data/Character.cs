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
	public class Character : BaseData
	{
		public static void MakeNPCSeriesTable()
		{
			throw new NotImplementedException();
		}

		public string name_;
		public int type_;

		public int head_;

		public int[] equip_;

		public int[] body_;

		public int[][] renderInfo_;

		public int[][] renderId_;

		public bool Check(int flag)
		{
			throw new NotImplementedException();
		}

		public void TakeCopy(Character src, string name)
		{
			throw new NotImplementedException();
		}

		public void NewGame()
		{
			throw new NotImplementedException();
		}

		public void Load(object source)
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

		public bool CheckVillage()
		{
			throw new NotImplementedException();
		}

		public ItemData GetEquip(int slot)
		{
			throw new NotImplementedException();
		}

		public int GetArmsType()
		{
			throw new NotImplementedException();
		}

		public bool CheckBackArms()
		{
			throw new NotImplementedException();
		}

		public int GetMotionType()
		{
			throw new NotImplementedException();
		}

		public int GetStatus(int index)
		{
			throw new NotImplementedException();
		}

		public int GetDurability()
		{
			throw new NotImplementedException();
		}
	}
}
