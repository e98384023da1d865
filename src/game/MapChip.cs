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
	public class MapChip
	{
		public int drawX_;

		public int drawY_;

		public int xi_;

		public int yi_;

		public int[][] neighborRouteCost_;

		public int GetModelType()
		{
			throw new NotImplementedException();
		}

		public Building GetBuilding()
		{
			throw new NotImplementedException();
		}

		public ChipModel GetModel()
		{
			throw new NotImplementedException();
		}

		public MapChip GetParent()
		{
			throw new NotImplementedException();
		}

		public int GetFrame()
		{
			throw new NotImplementedException();
		}

		public int[] GetCenter()
		{
			throw new NotImplementedException();
		}

		public int[][] GetEvadeMap()
		{
			throw new NotImplementedException();
		}

		public int[] GeteRelationalOffset()
		{
			throw new NotImplementedException();
		}

		public bool IsConstructing()
		{
			throw new NotImplementedException();
		}
	}
}
