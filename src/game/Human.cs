using System;
using bririlin.unity.ui;
using bririlin.unity.util;
using java.io;
using java.util;
using data;
using game;
using form;
using battle;

namespace game
{
	public class Human
	{
		public static int STATE_STAY;

		public Human(int type, int charaIndex)
		{
		}

		public int id_;

		public int type_;

		public int characterIndex_;

		public int dir_;

		public int headDir_;

		public int pickItemNum_;

		public int[][] pickItem_;

		public int hideCount_;

		public int x_;

		public int y_;

		public int power_;

		public int powerDecimal_;

		public int queueXi_;

		public int queueYi_;

		public int queueType_;

		public int queueIndex_;

		public int queueDirection_;

		public Building house_;

		public Building visit_;

		public Building workshop_;

		public int[] GetFirstScript()
		{
			throw new NotImplementedException();
		}

		public MapChip GetMapChip()
		{
			throw new NotImplementedException();
		}

		public int GetPowerMax()
		{
			throw new NotImplementedException();
		}

		public void ChangeState(int state)
		{
			throw new NotImplementedException();
		}

		public void Dispose()
		{
			throw new NotImplementedException();
		}

		public void DeserializeFinal()
		{
			throw new NotImplementedException();
		}
	}
}
