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
	public class MotionData
	{
		public int[] motionSpeed_;

		public int[] motionMaxFrame_;

		public int[][] motionFrames_;
	}
}
