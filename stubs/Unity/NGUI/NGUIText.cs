// Stand-in for NGUI's NGUIText: only the text alignment the code names.
public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }
}
