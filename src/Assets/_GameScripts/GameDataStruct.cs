/*
 * Defines Int2, an immutable pair of ints set by its constructor and read as One/Two, Start/End or
 * X/Y.
 */
namespace GameDataStruct
{
	// 结构体最好保持小巧（小于24字节），无虚方法，属性只读
	// 能不定义为结构体就不定义为结构体，因为会出现各类bug
	public struct Int2
	{
		public int One { get; private set; }
		public int Two { get; private set; }

		public Int2(int one, int two)
		{
			One = one;
			Two = two;
		}

		public int Start { get { return One; } }
		public int End { get { return Two; } }

		public int X { get { return One; } }
		public int Y { get { return Two; } }
	}
}
