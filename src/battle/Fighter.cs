using System;
using bririlin.unity.ui;
using bririlin.unity.util;
using java.io;
using java.util;
using data;
using game;
using form;
using battle;

namespace battle
{
	public class Fighter
	{
		public int dir_;

		public int chara_;

		public int flagNo_;

		public int back_;

		public int[] pet_;

		public int[] GetFirstScript()
		{
			throw new NotImplementedException();
		}
	}
}
