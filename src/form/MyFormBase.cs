using bririlin.unity.util;

namespace form
{
	public class MyFormBase
	{
		// The localised text of template with arg0 in place of <0>.
		public static string LT(string template, string arg0)
		{
			return StringUtil.Replace(template, "<0>", arg0);
		}
	}
}
