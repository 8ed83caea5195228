/*
 * Builds support presentation items for the members of a steel structure model and adds each one
 * to both the target data model and the cache list. ExecuteTask first hands a non-empty cache to
 * two calls, then walks the members drawn from the structure model. A member whose point support
 * nodes list has entries contributes those nodes and nothing else. Otherwise the member's first
 * connected beam, if it is a ConnectedBeam with properties whose end flags are not None, yields a
 * SupportVM at its start, its end or both, each placed from a probe point 0.02 along the beam's
 * local x. Both enumerators are released in finally blocks.
 */
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using SyneLin.ConnectionPresenter;
using SyneLin.Presentation.Scene3D;
using PrideZa.Structure.Presentation;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;

namespace PrideZa.SMember
{
    /// <summary>
    /// Keeps no fields, so every call to ExecuteTask works only from its arguments.
    /// </summary>
    internal class FileProvider : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileProvider"/> class.
        /// </summary>
        public FileProvider()
        {
        }

        /// <summary>
        /// Items are always written to target first and then to cache, in pairs, so both receive
        /// the same items in the same order during one run.
        /// </summary>
        public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            // An empty cache skips these two calls; with items in it, target and cache are both
            // handed over before any new items are produced.
            if (cache.Any())
            {

                PageServiceXmlFileInvoker.UpdateDirectory(target, cache);
                DriveTokenXmlFileInvoker.UpdateDirectory(cache);
            }
            // Distance of each probe point from the beam's local origin along local x: -0.02 for
            // the start symbol and +0.02 for the end symbol.
            double selA = 0.02;
            // If the source does not yield an ISteelStructureModel, the cast gives null and
            // structureModel is null when passed to the check below.
            ISteelStructureModel structureModel = (ViewAttributeXmlFileInvoker.UpdateDirectory(source) as ISteelStructureModel);
            // When this call on the structure model returns null, no member is visited and only
            // the cache step above has run.
            if (VectorOptions.UpdateDirectory(structureModel) != null)
            {
                // The same call on structureModel is made again inside the loop for each member,
                // so it is evaluated once per member rather than cached.
                IEnumerator<IMemberInSubstructureModel> memberEnumerator = ActivityTree.UpdateDirectory(ComponentStream.UpdateDirectory(VectorOptions.UpdateDirectory(structureModel)));
                try
                {
                    // The enumerator is disposed in the finally block below, on every exit from
                    // the loop.
                    while (ConditionStream.UpdateDirectory(memberEnumerator))
                    {
                        IMemberInSubstructureModel member = BitmapTable.UpdateDirectory(memberEnumerator);
                        // The support nodes for this member are looked up against a value drawn
                        // from the structure model; a null result sends the member straight to the
                        // beam path.
                        IList<IPointSupportNode> supportNodes = FileHelperDirectorySerializer.UpdateDirectory(member, BitmapTokenDirectorySerializer.UpdateDirectory(VectorOptions.UpdateDirectory(structureModel)));
                        if (supportNodes != null)
                        {
                            // Only a positive result from this call on supportNodes takes the node
                            // path, so an empty list falls through to the connected beam path just
                            // like null.
                            if (ConditionLayoutDirectorySerializer.UpdateDirectory(supportNodes) > 0)
                            {
                                IEnumerator<IPointSupportNode> nodeEnumerator = StreamQueueXmlFileInvoker.UpdateDirectory(supportNodes);
                                try
                                {
                                    while (ConditionStream.UpdateDirectory(nodeEnumerator))
                                    {
                                        IPointSupportNode pointSupportNode = ReferenceCollectionXmlFileInvoker.UpdateDirectory(nodeEnumerator);
                                        // Each node is added to target and cache unchanged; no
                                        // symbol geometry is computed for point support nodes.
                                        XmlFileTokenXmlFileInvoker.UpdateDirectory(target, pointSupportNode);
                                        ConnectionHelperXmlFileInvoker.UpdateDirectory(cache, pointSupportNode);
                                    }
                                    // Leaving here skips the beam-based symbols for this member;
                                    // the finally block still runs before the next member is
                                    // fetched.
                                    continue;
                                }
                                finally
                                {
                                    // Guards the release call so a null node enumerator reaches no
                                    // call.
                                    if (nodeEnumerator != null)
                                    {
                                        PageAttribute.UpdateDirectory(nodeEnumerator);
                                    }
                                }
                            }
                        }
                        // Only the first connected beam counts; FirstOrDefault returns null for an
                        // empty sequence, which the check below handles.
                        IConnectedBeam connectedBeam2 = XmlFileResolver.UpdateDirectory(SelectionResolver.UpdateDirectory(member)).FirstOrDefault<IConnectedBeam>();
                        // A member without a connected beam is skipped, and the members later in
                        // the enumeration still get their supports.
                        if (connectedBeam2 == null)
                        {
                            continue;
                        }
                        // A connected beam that is not the concrete ConnectedBeam type gives null
                        // here and the member ends with no symbol, without any error.
                        ConnectedBeam connectedBeam = connectedBeam2 as ConnectedBeam;
                        if (connectedBeam != null)
                        {
                            // beamMatrix is used only to move the probe points and to take the
                            // value passed alongside them; the symbols' own orientation comes from
                            // memberMatrix below.
                            Matrix44 beamMatrix = PartitionDirectorySerializer.UpdateDirectory(connectedBeam) as Matrix44;
                            IPoint3D symbolPoint = null;
                            // Partition points are indexed at 0 for the start symbol and at the
                            // count minus 1 for the end symbol.
                            IList<IPoint3D> partitionPoints = AddinQueueDirectorySerializer.UpdateDirectory(PcitureConverterDirectorySerializer.UpdateDirectory(connectedBeam));
                            IBeamProperties beamProperties = MenuTableDirectorySerializer.UpdateDirectory(connectedBeam);
                            if (beamProperties != null)
                            {
                                // Within this block the flags are known not to be None, so the
                                // flag tests repeated in the else-if branches below always hold.
                                if (CommandScopeDirectorySerializer.UpdateDirectory(beamProperties) != BeamSegmentEndFlags.None)
                                {
                                    // Start symbol case. Tracing the four tests: value 3 gives
                                    // start and end through the two main branches; value 1 gives
                                    // start here and end through the end else-if; value 2 gives
                                    // end, plus a start only if the value tested in the start
                                    // else-if exceeds 1E-06.
                                    if (TextFileTypeDirectorySerializer.UpdateDirectory(beamProperties) == 1 || TextFileTypeDirectorySerializer.UpdateDirectory(beamProperties) == 3)
                                    {
                                        // The probe starts at (-0.02, 0, 0) in beam-local
                                        // coordinates and is moved by beamMatrix, so it lies 0.02
                                        // behind the beam's local origin.
                                        IPoint3D probePoint = SymbolHelper.UpdateDirectory(-selA, 0.0, 0.0);
                                        probePoint = QueueLayout.UpdateDirectory(beamMatrix, probePoint);
                                        // The resulting vector is combined with the first
                                        // partition point to give symbolPoint, so the symbol is
                                        // placed relative to the beam's first partition point.
                                        Vector3D probePlaneVector = DeviceConverter.UpdateDirectory(probePoint, AspectStackDirectorySerializer.UpdateDirectory(beamMatrix));
                                        symbolPoint = DeploymentLoader.UpdateDirectory(ToolbarInvokerDirectorySerializer.UpdateDirectory(partitionPoints, 0), probePlaneVector);
                                        // Every symbol built in this method is oriented by its own
                                        // matrix built from two values of the beam's matrix, not
                                        // by beamMatrix directly.
                                        Matrix44 memberMatrix = DeploymentEditorDirectorySerializer.UpdateDirectory(SelectionStackXmlFileInvoker.UpdateDirectory(PartitionDirectorySerializer.UpdateDirectory(connectedBeam)), GroupManagerXmlFileInvoker.UpdateDirectory(PartitionDirectorySerializer.UpdateDirectory(connectedBeam)));
                                        TemplateOptionsDirectorySerializer.UpdateDirectory(memberMatrix, symbolPoint);
                                        // The SupportVM is built from the same matrix and point
                                        // just passed to the call above, and then receives the
                                        // beam's end flags.
                                        SupportVM supportPartnerPresenter = EditorInvokerDirectorySerializer.UpdateDirectory(memberMatrix, symbolPoint);
                                        DriveStreamDirectorySerializer.UpdateDirectory(supportPartnerPresenter, CommandScopeDirectorySerializer.UpdateDirectory(beamProperties));
                                        SupportVM support1 = supportPartnerPresenter;
                                        // Without this value on the beam, the symbol keeps
                                        // whatever size EditorInvokerDirectorySerializer gave it.
                                        if (ResourceListDirectorySerializer.UpdateDirectory(connectedBeam) != null)
                                        {
                                            var rectBeforeCutting = ProcessSetXmlFileInvoker.UpdateDirectory(ResourceListDirectorySerializer.UpdateDirectory(connectedBeam));
                                            // Both size setters receive 0.65 times one value
                                            // computed from two reads of rectBeforeCutting; for
                                            // example, a result of 0.2 sets both to 0.13. The
                                            // reads take rectBeforeCutting by ref, so they work on
                                            // the local copy.
                                            ToolboxListDirectorySerializer.UpdateDirectory(support1, 0.65 * OutlineOptionsXmlFileInvoker.UpdateDirectory(ToolbarSettingsXmlFileInvoker.UpdateDirectory(ref rectBeforeCutting), CommandResolverXmlFileInvoker.UpdateDirectory(ref rectBeforeCutting)));
                                            QueueTypeDirectorySerializer.UpdateDirectory(support1, 0.65 * OutlineOptionsXmlFileInvoker.UpdateDirectory(ToolbarSettingsXmlFileInvoker.UpdateDirectory(ref rectBeforeCutting), CommandResolverXmlFileInvoker.UpdateDirectory(ref rectBeforeCutting)));
                                        }
                                        // The start symbol is added only after its size is set, so
                                        // target and cache receive it finished.
                                        XmlFileTokenXmlFileInvoker.UpdateDirectory(target, support1);
                                        ConnectionHelperXmlFileInvoker.UpdateDirectory(cache, support1);
                                    }
                                    else if (CommandScopeDirectorySerializer.UpdateDirectory(beamProperties) != BeamSegmentEndFlags.None && PageConverterDirectorySerializer.UpdateDirectory(beamProperties) > 1E-06)
                                    {
                                        // Reached only when the value is neither 1 nor 3; it
                                        // builds the same start symbol as above, but only if the
                                        // value tested alongside the flags exceeds 1E-06, so
                                        // values at or below that threshold give no start symbol.
                                        IPoint3D probePoint2 = SymbolHelper.UpdateDirectory(-selA, 0.0, 0.0);
                                        probePoint2 = QueueLayout.UpdateDirectory(beamMatrix, probePoint2);
                                        Vector3D probePlaneVector2 = DeviceConverter.UpdateDirectory(probePoint2, AspectStackDirectorySerializer.UpdateDirectory(beamMatrix));
                                        symbolPoint = DeploymentLoader.UpdateDirectory(ToolbarInvokerDirectorySerializer.UpdateDirectory(partitionPoints, 0), probePlaneVector2);
                                        Matrix44 memberMatrix2 = DeploymentEditorDirectorySerializer.UpdateDirectory(SelectionStackXmlFileInvoker.UpdateDirectory(PartitionDirectorySerializer.UpdateDirectory(connectedBeam)), GroupManagerXmlFileInvoker.UpdateDirectory(PartitionDirectorySerializer.UpdateDirectory(connectedBeam)));
                                        TemplateOptionsDirectorySerializer.UpdateDirectory(memberMatrix2, symbolPoint);
                                        SupportVM supportPartnerPresenter2 = EditorInvokerDirectorySerializer.UpdateDirectory(memberMatrix2, symbolPoint);
                                        DriveStreamDirectorySerializer.UpdateDirectory(supportPartnerPresenter2, CommandScopeDirectorySerializer.UpdateDirectory(beamProperties));
                                        SupportVM support2 = supportPartnerPresenter2;
                                        if (ResourceListDirectorySerializer.UpdateDirectory(connectedBeam) != null)
                                        {
                                            var rectBeforeCutting = ProcessSetXmlFileInvoker.UpdateDirectory(ResourceListDirectorySerializer.UpdateDirectory(connectedBeam));
                                            ToolboxListDirectorySerializer.UpdateDirectory(support2, 0.65 * OutlineOptionsXmlFileInvoker.UpdateDirectory(ToolbarSettingsXmlFileInvoker.UpdateDirectory(ref rectBeforeCutting), CommandResolverXmlFileInvoker.UpdateDirectory(ref rectBeforeCutting)));
                                            QueueTypeDirectorySerializer.UpdateDirectory(support2, 0.65 * OutlineOptionsXmlFileInvoker.UpdateDirectory(ToolbarSettingsXmlFileInvoker.UpdateDirectory(ref rectBeforeCutting), CommandResolverXmlFileInvoker.UpdateDirectory(ref rectBeforeCutting)));
                                        }
                                        XmlFileTokenXmlFileInvoker.UpdateDirectory(target, support2);
                                        ConnectionHelperXmlFileInvoker.UpdateDirectory(cache, support2);
                                    }
                                    // End symbol case; it is decided separately from the start, so
                                    // one beam can add up to two SupportVM items to target and
                                    // cache.
                                    if (TextFileTypeDirectorySerializer.UpdateDirectory(beamProperties) == 2 || TextFileTypeDirectorySerializer.UpdateDirectory(beamProperties) == 3)
                                    {
                                        // The probe is mirrored to (+0.02, 0, 0), so the end
                                        // symbol sits on the opposite side of the local origin
                                        // from the start symbol.
                                        IPoint3D probePoint3 = SymbolHelper.UpdateDirectory(selA, 0.0, 0.0);
                                        probePoint3 = QueueLayout.UpdateDirectory(beamMatrix, probePoint3);
                                        Vector3D probePlaneVector3 = DeviceConverter.UpdateDirectory(probePoint3, AspectStackDirectorySerializer.UpdateDirectory(beamMatrix));
                                        // Uses the last partition point, index count minus 1; with
                                        // three partition points, index 2 is taken.
                                        symbolPoint = DeploymentLoader.UpdateDirectory(ToolbarInvokerDirectorySerializer.UpdateDirectory(partitionPoints, ToolbarHelperDirectorySerializer.UpdateDirectory(partitionPoints) - 1), probePlaneVector3);
                                        Matrix44 memberMatrix3 = DeploymentEditorDirectorySerializer.UpdateDirectory(SelectionStackXmlFileInvoker.UpdateDirectory(PartitionDirectorySerializer.UpdateDirectory(connectedBeam)), GroupManagerXmlFileInvoker.UpdateDirectory(PartitionDirectorySerializer.UpdateDirectory(connectedBeam)));
                                        // Orientation is built from the connected beam exactly as
                                        // for the start symbol, so the two symbols of one beam
                                        // share their matrix values.
                                        TemplateOptionsDirectorySerializer.UpdateDirectory(memberMatrix3, symbolPoint);
                                        SupportVM supportPartnerPresenter3 = EditorInvokerDirectorySerializer.UpdateDirectory(memberMatrix3, symbolPoint);
                                        DriveStreamDirectorySerializer.UpdateDirectory(supportPartnerPresenter3, CommandScopeDirectorySerializer.UpdateDirectory(beamProperties));
                                        SupportVM support3 = supportPartnerPresenter3;
                                        if (ResourceListDirectorySerializer.UpdateDirectory(connectedBeam) != null)
                                        {
                                            var rectBeforeCutting = ProcessSetXmlFileInvoker.UpdateDirectory(ResourceListDirectorySerializer.UpdateDirectory(connectedBeam));
                                            // The same 0.65 factor applies to end symbols, so
                                            // start and end symbols of a beam get equal sizes.
                                            ToolboxListDirectorySerializer.UpdateDirectory(support3, 0.65 * OutlineOptionsXmlFileInvoker.UpdateDirectory(ToolbarSettingsXmlFileInvoker.UpdateDirectory(ref rectBeforeCutting), CommandResolverXmlFileInvoker.UpdateDirectory(ref rectBeforeCutting)));
                                            QueueTypeDirectorySerializer.UpdateDirectory(support3, 0.65 * OutlineOptionsXmlFileInvoker.UpdateDirectory(ToolbarSettingsXmlFileInvoker.UpdateDirectory(ref rectBeforeCutting), CommandResolverXmlFileInvoker.UpdateDirectory(ref rectBeforeCutting)));
                                        }
                                        XmlFileTokenXmlFileInvoker.UpdateDirectory(target, support3);
                                        ConnectionHelperXmlFileInvoker.UpdateDirectory(cache, support3);
                                    }
                                    else if (CommandScopeDirectorySerializer.UpdateDirectory(beamProperties) != BeamSegmentEndFlags.None)
                                    {
                                        // Taken for any value other than 2 or 3, because the flag
                                        // test repeats the outer one; a value of 1 or 0 therefore
                                        // still gets an end symbol here.
                                        IPoint3D probePoint4 = SymbolHelper.UpdateDirectory(selA, 0.0, 0.0);
                                        probePoint4 = QueueLayout.UpdateDirectory(beamMatrix, probePoint4);
                                        Vector3D probePlaneVector4 = DeviceConverter.UpdateDirectory(probePoint4, AspectStackDirectorySerializer.UpdateDirectory(beamMatrix));
                                        // Same last-partition-point placement as the end branch
                                        // above; only the branch condition differs.
                                        symbolPoint = DeploymentLoader.UpdateDirectory(ToolbarInvokerDirectorySerializer.UpdateDirectory(partitionPoints, ToolbarHelperDirectorySerializer.UpdateDirectory(partitionPoints) - 1), probePlaneVector4);
                                        Matrix44 memberMatrix4 = DeploymentEditorDirectorySerializer.UpdateDirectory(SelectionStackXmlFileInvoker.UpdateDirectory(PartitionDirectorySerializer.UpdateDirectory(connectedBeam)), GroupManagerXmlFileInvoker.UpdateDirectory(PartitionDirectorySerializer.UpdateDirectory(connectedBeam)));
                                        TemplateOptionsDirectorySerializer.UpdateDirectory(memberMatrix4, symbolPoint);
                                        SupportVM supportPartnerPresenter4 = EditorInvokerDirectorySerializer.UpdateDirectory(memberMatrix4, symbolPoint);
                                        DriveStreamDirectorySerializer.UpdateDirectory(supportPartnerPresenter4, CommandScopeDirectorySerializer.UpdateDirectory(beamProperties));
                                        SupportVM support4 = supportPartnerPresenter4;
                                        if (ResourceListDirectorySerializer.UpdateDirectory(connectedBeam) != null)
                                        {
                                            var rectBeforeCutting = ProcessSetXmlFileInvoker.UpdateDirectory(ResourceListDirectorySerializer.UpdateDirectory(connectedBeam));
                                            ToolboxListDirectorySerializer.UpdateDirectory(support4, 0.65 * OutlineOptionsXmlFileInvoker.UpdateDirectory(ToolbarSettingsXmlFileInvoker.UpdateDirectory(ref rectBeforeCutting), CommandResolverXmlFileInvoker.UpdateDirectory(ref rectBeforeCutting)));
                                            QueueTypeDirectorySerializer.UpdateDirectory(support4, 0.65 * OutlineOptionsXmlFileInvoker.UpdateDirectory(ToolbarSettingsXmlFileInvoker.UpdateDirectory(ref rectBeforeCutting), CommandResolverXmlFileInvoker.UpdateDirectory(ref rectBeforeCutting)));
                                        }
                                        // This is the last item a beam can add; afterwards the
                                        // loop moves to the next member.
                                        XmlFileTokenXmlFileInvoker.UpdateDirectory(target, support4);
                                        ConnectionHelperXmlFileInvoker.UpdateDirectory(cache, support4);
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Releases the member enumerator on every exit path.
                    if (memberEnumerator != null)
                    {
                        // Runs whether the loop ends normally or by an exception, after any node
                        // enumerator from the current member has already been released.
                        PageAttribute.UpdateDirectory(memberEnumerator);
                    }
                }
            }
        }
    }
}
