/*
 * Event flags for logging, each a distinct power of two so they combine with bitwise OR and are
 * tested with AND; PEPOffered | PEPBound gives 24.
 */
namespace rivals
{
	public class LogIter
	{
		public static int All = 1;
		public static int GeneInitiated = 2;
		public static int GeneTranscribed = 4;
		public static int PEPOffered = 8;
		public static int PEPBound = 16;
		public static int NEPOffered = 32;
		public static int NEPBound = 64;
		public static int Collision = 128;
		public static int ReprOffered = 256;
		public static int ReprBound = 512;
		public static int EKorOffered = 1024;
		public static int EKorBound = 2048;
		public static int ERpoOffered = 4096;
		public static int ERpoBound = 8192;
	}
}
