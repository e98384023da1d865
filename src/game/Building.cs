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
	public class Building
	{
		public Human human_;

		public int[] stock_;

		public ChipModel model_;

		public int frame_;

		public MapChip mapchip_;

		public bool IsConstructing()
		{
			throw new NotImplementedException();
		}
	}
}
