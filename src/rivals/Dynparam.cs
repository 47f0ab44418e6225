/*
 * Collects a target, a parameter, an operation and up to 16 per-step times and value pairs, which
 * Dynam reads by step index; Dispose drops the three arrays.
 */
using System;


namespace rivals
{
	public class Dynparam: IDisposable
	{
		public Agent agent;
		public Param parnum;
		public Dynatype operation;
		public int[] modtime;
		public double[] val1;
		public double[] val2;


		public Dynparam()
		{
			modtime = new int[16];
			val1 = new double[16];
			val2 = new double[16];
		}

		private void ReleaseArrays()
		{
			modtime = null;
			val1 = null;
			val2 = null;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				ReleaseArrays();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
