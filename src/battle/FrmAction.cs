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
	public class FrmAction
	{
		public FastVector allFighters_;

		public FastVector pop_;
	}
}
