namespace bririlin.unity.form
{
	// The base of every form; the forms themselves hold what they need.
	public class FormBase
	{
	}
}
