using System;
using bririlin.unity.ui;
using bririlin.unity.util;
using java.io;
using java.util;
using data;
using game;
using form;
using battle;

namespace surface
{
	public class GameView
	{
		public static GameView GetInstance()
		{
			throw new NotImplementedException();
		}

		public int GetGameWidth()
		{
			throw new NotImplementedException();
		}

		public int GetSideSoftWidth()
		{
			throw new NotImplementedException();
		}
	}
}
