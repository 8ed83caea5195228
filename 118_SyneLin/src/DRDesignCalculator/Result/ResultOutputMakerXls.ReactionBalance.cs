/*
 * Fills one worksheet with a three-part balance check: per-node support reactions, per-node
 * applied loads scaled by the load factor at the current increment, and a comparison of their
 * totals. FillSupportResults keeps a running row index n, so each block lands below the previous
 * one and the blocks must stay in this order. Reactions come from the load-0 entry of
 * nonLinearResults at Increment, and loads come from the first load case found through the same
 * results. Both blocks use the same lever-arm formula about the point p. The last row adds the two
 * sums and reports the relative difference of their planar resultants.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using AnalysisModel;

using CI.Geometry2D;
using CI.Geometry3D;
using CI.ServiceTypes;

using SyneLin.DRDesign;

using DRDesign = SyneLin.DRDesign;
using AM = AnalysisModel;

namespace SyneLin.DRDesignCalculator.Result
{
	public partial class ResultOutputMakerXls
	{
		private void FillSupportResults ( Singletons.ExcelSheet sheet, IEnumerable<global::SyneLin.DRDesign.Support2D> supports, IEnumerable<global::SyneLin.DRDesign.LoadImpulse2D> loadImpulses )
		{
			// Row 1 holds the title and row 2 the five column headers. From here on, n is
			// incremented before every further row, so it always points at the row just written.
			sheet.Name = Singletons.ResourceStrings.GetText ( 4444 );
			int n = 1;
			Singletons.CellGrid.GetCells ( sheet )[n, 1].Text = Singletons.ResourceStrings.GetText ( 4495 );
			n++;
			Singletons.CellGrid.GetCells ( sheet )[n, 1].Text = Singletons.ResourceStrings.GetText ( 2189 );
			Singletons.CellGrid.GetCells ( sheet )[n, 2].Text = Singletons.ResourceStrings.GetText ( 4512 );
			Singletons.CellGrid.GetCells ( sheet )[n, 3].Text = Singletons.ResourceStrings.GetText ( 4515 );
			Singletons.CellGrid.GetCells ( sheet )[n, 4].Text = Singletons.ResourceStrings.GetText ( 4518 );
			Singletons.CellGrid.GetCells ( sheet )[n, 5].Text = Singletons.ResourceStrings.GetText ( 4529 );
			// A default System.Windows.Point is (0,0), so every lever arm below equals the node's
			// own X and Y. For example, a node at (2,3) gives the lever (2,3).
			Point p;
			p = default (Point);
			// x, y and z sum components 0, 1 and 5 of every reaction node, and eccentricSum sums
			// their lever moments. These four values feed the reaction totals row and the final
			// comparison.
			double x = 0.0;
			double y = 0.0;
			double z = 0.0;
			double eccentricSum = 0.0;
			// Each enumerator is disposed in a finally block, so it is released even when writing
			// a row throws.
			IEnumerator<global::SyneLin.DRDesign.Support2D> supportEnumerator = Singletons.InstanceHolder55.GetSupportEnumerator ( supports );
			try
			{
				while ( Singletons.InstanceHolder1376.MoveNext ( supportEnumerator ) )
				{
					global::SyneLin.DRDesign.Support2D support = Singletons.Holder053.CurrentSupport ( supportEnumerator );
					IEnumerable<ResultNode> pointNodes;
					IEnumerator<ResultNode> nodeEnumerator;
					// A support that is neither a PointSupport2D nor a LineSupport2D matches no
					// branch and adds no rows. A point support collects its nodes once with index
					// 0, and a null result skips that support.
					if ( support is global::SyneLin.DRDesign.PointSupport2D )
					{
						pointNodes = Singletons.MediaFrameToken.CollectNodes ( Singletons.StaticHolder058.GetResultsForLoad ( nonLinearResults, 0 ), support, 0, Increment );
						if ( pointNodes != null )
						{
							nodeEnumerator = Singletons.SingletonHolder1237.GetNodeEnumerator ( pointNodes );
							try
							{
								while ( Singletons.InstanceHolder1376.MoveNext ( nodeEnumerator ) )
								{
									ResultNode node = Singletons.InstanceHolder1134.CurrentNode ( nodeEnumerator );
									n++;
									Singletons.CellGrid.GetCells ( sheet )[n, 1].Value = Singletons.Holder1152.GetNodeNumber ( node );
									Singletons.CellGrid.GetCells ( sheet )[n, 2].Value = Singletons.DropdownItemMarker.GetResultValue ( node, 0 );
									Singletons.CellGrid.GetCells ( sheet )[n, 3].Value = Singletons.DropdownItemMarker.GetResultValue ( node, 1 );
									Singletons.CellGrid.GetCells ( sheet )[n, 4].Value = Singletons.DropdownItemMarker.GetResultValue ( node, 5 );
									x += Singletons.DropdownItemMarker.GetResultValue ( node, 0 );
									y += Singletons.DropdownItemMarker.GetResultValue ( node, 1 );
									z += Singletons.DropdownItemMarker.GetResultValue ( node, 5 );
									IPoint3D nodePoint = Singletons.StaticHolder03.CreatePoint3D ( Singletons.SelfHolder081.ToModelSpace ( Singletons.DictionaryValueGetter.FindNodePoint ( Singletons.StaticHolder058.GetResultsForLoad ( nonLinearResults, 0 ) ) ), Singletons.Holder1152.GetNodeNumber ( node ) );
									double leverX = Singletons.SingletonHolder1225.GetX ( nodePoint ) - Singletons.SingletonHolder0056.XOf ( ref p );
									double leverY = Singletons.InstanceHolder1244.GetY ( nodePoint ) - Singletons.InstanceHolder1374.YOf ( ref p );
									// This is the z part of the cross product of (leverX, leverY)
									// with (component 0, component 1). For example, lever (2,3)
									// with components 4 and 5 gives 5*2 - 4*3 = -2. Column 5 then
									// shows component 5 plus -2.
									double eccentricMoment = Singletons.DropdownItemMarker.GetResultValue ( node, 1 ) * leverX - Singletons.DropdownItemMarker.GetResultValue ( node, 0 ) * leverY;
									eccentricSum += eccentricMoment;
									Singletons.CellGrid.GetCells ( sheet )[n, 5].Value = Singletons.DropdownItemMarker.GetResultValue ( node, 5 ) + eccentricMoment;
								}
							}
							finally
							{
								if ( nodeEnumerator != null )
								{
									Singletons.InstanceHolder0917.DisposeEnumerator ( nodeEnumerator );
								}
							}
						}
					}
					else if ( support is global::SyneLin.DRDesign.LineSupport2D )
					{
						// A line support is read piece by piece: lineIndex rises from 0 until
						// CollectNodes returns null. The per-node body repeats the point-support
						// body, so a change to one must be mirrored in the other.
						int lineIndex = 0;
						while ( true )
						{
							IEnumerable<ResultNode> lineNodes = Singletons.MediaFrameToken.CollectNodes ( Singletons.StaticHolder058.GetResultsForLoad ( nonLinearResults, 0 ), support, lineIndex, Increment );
							if ( lineNodes == null )
							{
								break;
							}
							nodeEnumerator = Singletons.SingletonHolder1237.GetNodeEnumerator ( lineNodes );
							try
							{
								while ( Singletons.InstanceHolder1376.MoveNext ( nodeEnumerator ) )
								{
									ResultNode node = Singletons.InstanceHolder1134.CurrentNode ( nodeEnumerator );
									n++;
									Singletons.CellGrid.GetCells ( sheet )[n, 1].Value = Singletons.Holder1152.GetNodeNumber ( node );
									Singletons.CellGrid.GetCells ( sheet )[n, 2].Value = Singletons.DropdownItemMarker.GetResultValue ( node, 0 );
									Singletons.CellGrid.GetCells ( sheet )[n, 3].Value = Singletons.DropdownItemMarker.GetResultValue ( node, 1 );
									Singletons.CellGrid.GetCells ( sheet )[n, 4].Value = Singletons.DropdownItemMarker.GetResultValue ( node, 5 );
									x += Singletons.DropdownItemMarker.GetResultValue ( node, 0 );
									y += Singletons.DropdownItemMarker.GetResultValue ( node, 1 );
									z += Singletons.DropdownItemMarker.GetResultValue ( node, 5 );
									IPoint3D nodePoint = Singletons.StaticHolder03.CreatePoint3D ( Singletons.SelfHolder081.ToModelSpace ( Singletons.DictionaryValueGetter.FindNodePoint ( Singletons.StaticHolder058.GetResultsForLoad ( nonLinearResults, 0 ) ) ), Singletons.Holder1152.GetNodeNumber ( node ) );
									double leverX = Singletons.SingletonHolder1225.GetX ( nodePoint ) - Singletons.SingletonHolder0056.XOf ( ref p );
									double leverY = Singletons.InstanceHolder1244.GetY ( nodePoint ) - Singletons.InstanceHolder1374.YOf ( ref p );
									double eccentricMoment = Singletons.DropdownItemMarker.GetResultValue ( node, 1 ) * leverX - Singletons.DropdownItemMarker.GetResultValue ( node, 0 ) * leverY;
									eccentricSum += eccentricMoment;
									Singletons.CellGrid.GetCells ( sheet )[n, 5].Value = Singletons.DropdownItemMarker.GetResultValue ( node, 5 ) + eccentricMoment;
								}
							}
							finally
							{
								if ( nodeEnumerator != null )
								{
									Singletons.InstanceHolder0917.DisposeEnumerator ( nodeEnumerator );
								}
							}
							// This advance ensures the next CollectNodes call asks for the next
							// index, so the loop ends only on a null result.
							lineIndex++;
						}
					}
				}
			}
			finally
			{
				if ( supportEnumerator != null )
				{
					Singletons.InstanceHolder0917.DisposeEnumerator ( supportEnumerator );
				}
			}
			// This writes the reaction totals row. The two increments after it leave one blank row
			// before the load block.
			n++;
			Singletons.CellGrid.GetCells ( sheet )[n, 1].Text = Singletons.ResourceStrings.GetText ( 4544 );
			Singletons.CellGrid.GetCells ( sheet )[n, 2].Value = x;
			Singletons.CellGrid.GetCells ( sheet )[n, 3].Value = y;
			Singletons.CellGrid.GetCells ( sheet )[n, 4].Value = z;
			Singletons.CellGrid.GetCells ( sheet )[n, 5].Value = eccentricSum;
			n++;
			n++;
			// ElementAt(Increment) throws ArgumentOutOfRangeException when Increment is negative
			// or past the end of the sequence. loadFactor scales every applied force and moment
			// below, and the title receives loadFactor * 100, so 0.75 shows as 75.
			float loadFactor = Singletons.DispatchSentinel.AsFloatSequence ( Singletons.StaticHolder058.GetResultsForLoad ( nonLinearResults, 0 ) ).ElementAt ( Increment );
			Singletons.CellGrid.GetCells ( sheet )[n, 1].Text = Singletons.KnollLedger.FormatText ( Singletons.ResourceStrings.GetText ( 4555 ), loadFactor * 100d );
			n++;
			Singletons.CellGrid.GetCells ( sheet )[n, 1].Text = Singletons.ResourceStrings.GetText ( 2189 );
			Singletons.CellGrid.GetCells ( sheet )[n, 2].Text = Singletons.ResourceStrings.GetText ( 4512 );
			Singletons.CellGrid.GetCells ( sheet )[n, 3].Text = Singletons.ResourceStrings.GetText ( 4515 );
			Singletons.CellGrid.GetCells ( sheet )[n, 4].Text = Singletons.ResourceStrings.GetText ( 4518 );
			Singletons.CellGrid.GetCells ( sheet )[n, 5].Text = Singletons.ResourceStrings.GetText ( 4529 );
			// If no load case is found, these sums stay zero, and the load totals row and
			// comparison still get written using zeros.
			double loadSumX = 0.0;
			double loadSumY = 0.0;
			double loadSumMoment = 0.0;
			double loadSumEccentric = 0.0;
			// Only the first load case returned is used; any others are ignored.
			AM.ISolverLoadCase iSolverLoadCase = Singletons.SingletonHolder038.GetLoadCases ( Singletons.DictionaryValueGetter.FindNodePoint ( Singletons.StaticHolder058.GetResultsForLoad ( nonLinearResults, 0 ) ) ).FirstOrDefault ();
			if ( iSolverLoadCase != null )
			{
				AM.SolverLoadCase solverLoadCase = iSolverLoadCase as AM.SolverLoadCase;
				// Force node ids are de-duplicated first, and then moment node ids not already
				// present are appended; Except also removes their duplicates. For example, forces
				// at 3, 3, 7 and moments at 7, 9, 9 give [3, 7, 9], so each node gets exactly one
				// row.
				List<int> nodeIds = Singletons.InstanceHolder0164.GetForceNodes ( solverLoadCase ).Select ( ResultOutputMakerXls.DelegateCache.ForceNodeIdSelector ?? ( ResultOutputMakerXls.DelegateCache.ForceNodeIdSelector = ResultOutputMakerXls.DelegateCache.Selectors.GetForceNodeId ) ).Distinct ().ToList ();
				nodeIds = nodeIds.Concat ( Singletons.Holder0342.GetMomentNodes ( solverLoadCase ).Select ( ResultOutputMakerXls.DelegateCache.MomentNodeIdSelector ?? ( ResultOutputMakerXls.DelegateCache.MomentNodeIdSelector = ResultOutputMakerXls.DelegateCache.Selectors.GetMomentNodeId ) ).Except ( nodeIds ) ).ToList ();
				// List<int>.Enumerator is a struct, so it is passed by ref to make MoveNextInt and
				// CurrentInt act on this one instance. A copy would never advance. Dispose in the
				// finally block is called on the same variable.
				List<int>.Enumerator nodeIdEnumerator = Singletons.GridLayoutMarker.GetIntEnumerator ( nodeIds );
				try
				{
					while ( Singletons.DocumentTreeFlag.MoveNextInt ( ref nodeIdEnumerator ) )
					{
						// A fresh selector per id carries that id in NodeId before its cached
						// filter delegates are used in the Where calls below.
						ResultOutputMakerXls.ForceNodeSelector selector = new ResultOutputMakerXls.ForceNodeSelector ();
						selector.NodeId = Singletons.LakeVault.CurrentInt ( ref nodeIdEnumerator );
						double forceX = 0.0;
						double forceY = 0.0;
						double moment = 0.0;
						IEnumerator<AM.ForceInNode> forceEnumerator = Singletons.MonitorProbeTag.GetForceEnumerator ( Singletons.InstanceHolder0164.GetForceNodes ( solverLoadCase ).Where ( selector.ForceFilter ?? ( selector.ForceFilter = selector.MatchesForce ) ) );
						try
						{
							while ( Singletons.InstanceHolder1376.MoveNext ( forceEnumerator ) )
							{
								AM.ForceInNode forceInNode = Singletons.EnumeratorCurrent.CurrentForce ( forceEnumerator );
								// Each matching entry is scaled before it is summed. For example,
								// a force of 10 with loadFactor 0.5 adds 5.
								forceX += Singletons.SingletonHolder086.GetForceX ( forceInNode ) * loadFactor;
								forceY += Singletons.SingletonHolder0666.GetForceY ( forceInNode ) * loadFactor;
							}
						}
						finally
						{
							if ( forceEnumerator != null )
							{
								Singletons.InstanceHolder0917.DisposeEnumerator ( forceEnumerator );
							}
						}
						IEnumerator<AM.MomentInNode> momentEnumerator = Singletons.SingletonHolder1043.GetMomentEnumerator ( Singletons.Holder0342.GetMomentNodes ( solverLoadCase ).Where ( selector.MomentFilter ?? ( selector.MomentFilter = selector.MatchesMoment ) ) );
						try
						{
							while ( Singletons.InstanceHolder1376.MoveNext ( momentEnumerator ) )
							{
								AM.MomentInNode momentInNode = Singletons.MomentCurrent.CurrentMoment ( momentEnumerator );
								moment += Singletons.InstanceHolder0515.GetMomentValue ( momentInNode ) * loadFactor;
							}
						}
						finally
						{
							if ( momentEnumerator != null )
							{
								Singletons.InstanceHolder0917.DisposeEnumerator ( momentEnumerator );
							}
						}
						n++;
						Singletons.CellGrid.GetCells ( sheet )[n, 1].Value = selector.NodeId;
						Singletons.CellGrid.GetCells ( sheet )[n, 2].Value = forceX;
						Singletons.CellGrid.GetCells ( sheet )[n, 3].Value = forceY;
						Singletons.CellGrid.GetCells ( sheet )[n, 4].Value = moment;
						loadSumX += forceX;
						loadSumY += forceY;
						loadSumMoment += moment;
						// This applies the same lever formula as the reaction rows, using the
						// scaled forceX and forceY. Column 5 shows the scaled moment plus this
						// eccentric part.
						IPoint3D nodePoint = Singletons.StaticHolder03.CreatePoint3D ( Singletons.SelfHolder081.ToModelSpace ( Singletons.DictionaryValueGetter.FindNodePoint ( Singletons.StaticHolder058.GetResultsForLoad ( nonLinearResults, 0 ) ) ), selector.NodeId );
						double leverX = Singletons.SingletonHolder1225.GetX ( nodePoint ) - Singletons.SingletonHolder0056.XOf ( ref p );
						double leverY = Singletons.InstanceHolder1244.GetY ( nodePoint ) - Singletons.InstanceHolder1374.YOf ( ref p );
						double eccentricMoment = forceY * leverX - forceX * leverY;
						loadSumEccentric += eccentricMoment;
						Singletons.CellGrid.GetCells ( sheet )[n, 5].Value = moment + eccentricMoment;
					}
				}
				finally
				{
					nodeIdEnumerator.Dispose ();
				}
			}
			n++;
			Singletons.CellGrid.GetCells ( sheet )[n, 1].Text = Singletons.ResourceStrings.GetText ( 4544 );
			Singletons.CellGrid.GetCells ( sheet )[n, 2].Value = loadSumX;
			Singletons.CellGrid.GetCells ( sheet )[n, 3].Value = loadSumY;
			Singletons.CellGrid.GetCells ( sheet )[n, 4].Value = loadSumMoment;
			Singletons.CellGrid.GetCells ( sheet )[n, 5].Value = loadSumEccentric;
			n++;
			n++;
			// The comparison block writes headers only in columns 2 to 6, and its value row below
			// also leaves column 1 empty.
			Singletons.CellGrid.GetCells ( sheet )[n, 1].Text = Singletons.ResourceStrings.GetText ( 4602 );
			n++;
			Singletons.CellGrid.GetCells ( sheet )[n, 2].Text = Singletons.ResourceStrings.GetText ( 4697 );
			Singletons.CellGrid.GetCells ( sheet )[n, 3].Text = Singletons.ResourceStrings.GetText ( 4708 );
			Singletons.CellGrid.GetCells ( sheet )[n, 4].Text = Singletons.ResourceStrings.GetText ( 4719 );
			Singletons.CellGrid.GetCells ( sheet )[n, 5].Text = Singletons.ResourceStrings.GetText ( 4738 );
			Singletons.CellGrid.GetCells ( sheet )[n, 6].Text = Singletons.ResourceStrings.GetText ( 4761 );
			// Each total is the reaction sum plus the load sum for the same column.
			double totalX = x + loadSumX;
			double totalY = y + loadSumY;
			double totalMoment = z + loadSumMoment;
			double totalEccentric = eccentricSum + loadSumEccentric;
			n++;
			Singletons.CellGrid.GetCells ( sheet )[n, 2].Value = totalX;
			Singletons.CellGrid.GetCells ( sheet )[n, 3].Value = totalY;
			Singletons.CellGrid.GetCells ( sheet )[n, 4].Value = totalMoment;
			Singletons.CellGrid.GetCells ( sheet )[n, 5].Value = totalEccentric;
			// Only the magnitudes of the planar resultants are compared, so direction is ignored.
			// For example, reactions (3,4) and loads (-3,-4) both give 5, so the difference is 0.
			double difference = Singletons.SingletonHolder1434.Sqrt ( x * x + y * y ) - Singletons.SingletonHolder1434.Sqrt ( loadSumX * loadSumX + loadSumY * loadSumY );
			double loadResultant = Singletons.SingletonHolder1434.Sqrt ( loadSumX * loadSumX + loadSumY * loadSumY );
			// The 1E-09 tolerance guards the division below. With a near-zero load resultant, a
			// near-zero difference writes 0, and any other difference writes a text cell instead
			// of a ratio.
			if ( Singletons.SingletonHolder0675.IsZero ( loadResultant, 1E-09 ) )
			{
				if ( Singletons.SingletonHolder0675.IsZero ( difference, 1E-09 ) )
				{
					Singletons.CellGrid.GetCells ( sheet )[n, 6].Value = 0.0;
				}
				else
				{
					Singletons.CellGrid.GetCells ( sheet )[n, 6].Text = Singletons.ResourceStrings.GetText ( 4772 );
				}
			}
			else
			{
				// This is the relative difference. For example, a reaction resultant of 5.1 and a
				// load resultant of 5 give 0.1 / 5 = 0.02.
				Singletons.CellGrid.GetCells ( sheet )[n, 6].Value = difference / loadResultant;
			}
		}
	}
}
