/*
 * Seven alignments: None, the four corners, and the top and bottom middles.
 */
namespace HWRcomponent
{
	public enum Alignment
	{
		None,
		LeftTop,
		RightTop,
		LeftBot,
		RightBot,
		MiddleTop,
		MiddleBot
	}
}
