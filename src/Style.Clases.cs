/*
 * Named integer constants for keyword sizes; all are negative and distinct, so no two keywords
 * share a value.
 */
namespace Scot
{
	public class Metric
	{
		static public int xxsmall=-10000000;
		static public int xsmall=-10000001;
		static public int small=-10000002;
		static public int medium=-10000003;
		static public int large=-10000004;
		static public int xlarge=-10000005;
		static public int xxlarge=-10000006;

		static public int smaller=-10000007;
		static public int larger=-10000008;

		static public int auto=-10000101;
		static public int inherit=-10000102;

		static public int thin=-10000201;
		static public int thick=-10000204;
	}

}
