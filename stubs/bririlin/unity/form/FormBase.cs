using System;

namespace bririlin.unity.form
{
	public class FormBase
	{
	}
}
