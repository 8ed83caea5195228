/*
 * Wraps a native cross-section routine. Calculate derives node and element counts from the flat
 * input arrays, allocates the output arrays, pins them so the native code can write into them,
 * makes the call, and maps the returned integer status to CrossSectionFStatus. Any exception
 * raised by the call is handed to Catcher with a stack trace attached.
 */
using CI.Geometry2D;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using GALVENO.Services.Common;

namespace GALVENO.K2Solver
{
	public static class CrossSectionF
	{
		private const string DllPath = "CrossSectionF64.dll";

		[DllImport(DllPath, CallingConvention = CallingConvention.Cdecl, EntryPoint = "cs_crosssection")]
		// input: nodes[n][2], elements[m][4], materials[m][3], chars
		// output: sig[m][12][4], w[n][3]
		private extern static unsafe void crosssection(ref int status, [In] double[] g_nodes, [In] int g_n_nodes, [In] int[] g_elements, [In] int g_n_elements, [In] double[] g_mat, ref CsChar g_char, [Out] double* g_w, [Out] double* g_sig);

		public static unsafe CrossSectionFStatus Calculate(double[] nodes, int[] elements, double[] materials, out CsChar chars, out double[] w, out double[] sig)
		{
			// Counts come from integer division, so a nodes array of length 10 gives 5 nodes and a
			// trailing partial entry is ignored.
			int n_nodes = nodes.Length / 2;
			int n_elements = elements.Length / 4;
			chars = new CsChar();
			w = new double[3 * n_nodes];
			// Twelve rows of four values per element, matching the declared output shape; for 2
			// elements this is 96 doubles.
			sig = new double[48 * n_elements];

			int status = -1;
			// Pinning stops the garbage collector moving w and sig while the native code writes
			// through these pointers.
			fixed (double* pin = w, stin = sig)
			{
				try
				{
					CrossSectionF.crosssection(ref status, nodes, n_nodes, elements, n_elements, materials, ref chars, pin, stin);
				}
				// Order is important, more specific exception first
				catch (Win32Exception ex)
				{
					Catcher.CatchAndRethrow(ex.WithStackTrace(10));
				}
				catch (ExternalException ex)
				{
					Catcher.CatchAndRethrow(ex.WithStackTrace(10));
				}
				catch (Exception ex)
				{
					Catcher.CatchAndRethrow(ex.WithStackTrace(10));
				}
			}

			return ConvertStatus(status);
		}

		private static CrossSectionFStatus ConvertStatus(int status)
		{
			// Enum.ToObject does not check that the value is defined, so an unlisted status code
			// yields an unnamed enum value.
			return (CrossSectionFStatus)Enum.ToObject(typeof(CrossSectionFStatus), status);
		}
	}
}
