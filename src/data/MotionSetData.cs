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
	public class MotionSetData : BaseData
	{
		public static int ATTR_REPEAT;

		public MotionData[][] motions_;

		public void NewGame()
		{
			throw new NotImplementedException();
		}

		public bool Check(int flag)
		{
			throw new NotImplementedException();
		}
	}
}
