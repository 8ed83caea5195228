/*
 * Turns the parts of a Tekla connection group into numbered commands in a connection project's
 * command list. CreateCutBeamCommands matches each group component to a member reference or part
 * instance by geometry: beams by their start and end points, contour plates by their solids. For
 * each match it inserts a cut-beam library command. ProcessModelObjects instead passes each part
 * instance to beam or plate processing. Both methods insert at position conProjNum, move it
 * forward and return the next free position, so a caller can chain them on the same ConnData.
 */
using Tekla.Structures;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using System;
using System.Collections.Generic;

using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Checks;
using ConModeler.Data;
using ConModeler.Extensions;
using ConModeler.Checks;
using ConModeler.Checks.Data;
using ConModeler.ConnectionPlugIn;
using CrossSection;

using SyneLin.WsLib;
using PrideZa.BasicTypes;
using PrideZa.Macros;
using System.Windows.Media.Media3D;
using System.Windows;
using PrideZa.ConnectionCheck;
using PrideZa.Diagnostics;
using Tekla.Structures.Solid;
using PrideZa.ConnectionServiceAccess;
using SyneLin.WsCommon;
using Singletons;

namespace SyneLin.TeklaLink
{
  public partial class ConProjectFactory
  {
    private static int CreateCutBeamCommands( ConnectionObject partGroup, ConnData cur, int conProjNum, IConnectionEditorContextProvider helper )
    {
      logger.LogInformation( "AddParts" );

      List<BaseComponent> pampComponents = partGroup.Components;
      foreach ( BaseComponent pampComponent in pampComponents )
      {
        string logText = string.Empty;

        int index;
        // Components with no entry in ComponentIndices are skipped silently; the index found here
        // appears only in the command's Description.
        if ( partGroup.ComponentIndices.TryGetValue( pampComponent.Component.Identifier, out index ) )
        {
          Beam b = pampComponent.TeklaInstance as Beam;          
          if (b != null )
          {
            // Points are compared start to start and end to end with a 0.001 tolerance, so a beam
            // whose ends are swapped relative to the reference does not match and falls through to
            // the part-instance search.
            Point3D s = TeklaInterface.TeklaPointToPoint3D( b.StartPoint );
            Point3D e = TeklaInterface.TeklaPointToPoint3D( b.EndPoint );
            MemberReference member = null;
            foreach ( MemberReference reference in partGroup.GetMemberReferences() )
            {
              Point3D s1 = TeklaInterface.TeklaPointToPoint3D( reference.Beam.StartPoint );
              if ( s.IsAlmostEqual( s1, 0.001 ) )
              {
                Point3D e1 = TeklaInterface.TeklaPointToPoint3D( reference.Beam.EndPoint );
                if ( e.IsAlmostEqual( e1, 0.001 ) )
                {
                  member = reference;
                  break;
                }
              }
            }

            if ( member != null )
            {
              // Unlike the TryGetValue lookups, this indexer throws KeyNotFoundException if the
              // matched reference beam has no entry in ComponentIndices.
              int connId = partGroup.ComponentIndices[member.Beam.Identifier];
              logText = "PartID:" + connId;
            } 
            else 
            {
              // Fallback when no member reference matches: the first beam instance with the same
              // endpoints and an entry in PartIndices supplies the id; a geometric match without
              // an entry lets the search continue.
              List<Part> componentInstances = partGroup.ComponentInstances;
              foreach ( Part p in componentInstances )
              {
                Beam part = p as Beam;
                if ( part != null )
                {
                  Point3D s2 = TeklaInterface.TeklaPointToPoint3D( part.StartPoint );
                  if ( s.IsAlmostEqual( s2, 0.001 ) )
                  {
                    Point3D e2 = TeklaInterface.TeklaPointToPoint3D( part.EndPoint );
                    if ( e.IsAlmostEqual( e2, 0.001 ) )
                    {
                      int connId;
                      if ( partGroup.PartIndices.TryGetValue( p.Identifier, out connId ) )
                      {
                        logText = "ConnectionId: " + connId;
                        break;
                      }
                    }
                  }
                }
              }
            }
          }
          else
          {
            ContourPlate plate = pampComponent.TeklaInstance as ContourPlate;
            if ( plate != null )
            {
              // Plates are matched by comparing NORMAL solids with a 1e-06 tolerance; the first
              // matching instance ends the search even if PartIndices has no entry for it, which
              // leaves logText empty.
              Tekla.Structures.Model.Solid componentSolid = plate.GetSolid( Tekla.Structures.Model.Solid.SolidCreationTypeEnum.NORMAL );
              Part plateSolid=null;
              foreach ( Part p in partGroup.ComponentInstances )
              {
                Tekla.Structures.Model.Solid pSolid = p.GetSolid( Tekla.Structures.Model.Solid.SolidCreationTypeEnum.NORMAL );
                if (TeklaInterface.SolidsAlmostAreEqual(componentSolid,pSolid,1e-06))
                {
                  plateSolid = p;

                  int connId;
                  if ( partGroup.PartIndices.TryGetValue( plateSolid.Identifier, out connId ) )
                  {
                    logText = "ConnectionId: " + connId;
                  }
                  break;
                }
              }

            }
          }

          // An empty logText means nothing matched; this also covers components that are neither
          // Beam nor ContourPlate, which get only a log line and no command.
          if ( string.IsNullOrEmpty(logText) )
          {
            logger.LogInformation( "Failed to found connectionId: " + pampComponent.TeklaInstance.Identifier );
          } else
          {
            // The cast throws InvalidCastException unless the helper's command is a CutBeamLibCmd.
            // Name holds the matched id text, such as "PartID:3" or "ConnectionId: 7".
            CutBeamLibCmd cmd = (CutBeamLibCmd)helper.GetCommand();
            CutBeamData cutBeamData = new CutBeamData();
            cutBeamData.Name = logText;
            cutBeamData.Description = "PartID:" + index;
            cutBeamData.CutMethod = CutMethod.ConnectionPrimary;
            cutBeamData.IsSelected = true;
            cutBeamData.ConnectionData.WeldType = WeldTypeCode.Undefined;
            cutBeamData.ConnectionDataEdited.WeldType = WeldTypeCode.Undefined;
            LibItemData libItem = cmd.GetNewItem();
            cmd.SaveItem( libItem, cutBeamData, null );

            OpCommandData com = new OpCommandData();
            com.Data = libItem;
            com.CommandType = ConnectionCmdTypes.CutBeamCommandGuid;
            com.Index = conProjNum;
            com.OpCommand = ConProjectExportCommand.AddCmdCommandText;
            // Insert shifts any later commands down. For example, with conProjNum 5, two matched
            // components land at positions 5 and 6 and the method returns 7.
            cur.Commands.Insert( conProjNum, com );
            conProjNum++;
          }
        }
      }
      return conProjNum;
    }

    /// <summary>
    /// Beams go to ProcessBeam and contour plates to ProcessPlate; parts of any other type are
    /// ignored.
    /// </summary>
    private int ProcessModelObjects( ConnectionObject partGroup, ConnData cur, int conProjNum, IConnectionEditorContextProvider helper )
    {
      logger.LogInformation( "DebugParts" );
      // lastOne starts at the incoming position, and the same variable is passed by reference to
      // every ProcessBeam and ProcessPlate call, so its updates carry over from part to part; only
      // conProjNum is returned.
      int lastOne = conProjNum;
      foreach ( Part part in partGroup.ComponentInstances )
      {
        Beam b = part as Beam;
        if ( b != null )
        {
          ProcessBeam( this.Context, b, partGroup, cur, ref conProjNum, ref lastOne, this.LastChanceCSCorrections, helper );
        }
        else
        {
          ContourPlate c = part as ContourPlate;
          if ( c != null )
          {
            // An exception from one plate is logged and the loop moves on, keeping any position
            // changes made through the ref arguments before the failure; exceptions from
            // ProcessBeam are not caught here.
            try
            {
              ProcessPlate( this.Context, c, partGroup, cur, ref conProjNum, ref lastOne, this.LastChanceCSCorrections, helper );
            }
            catch ( Exception ex )
            {
              logger.LogError( "TeklaPointsEqual" , ex );     
            }
          }
        }
      }
      return conProjNum;
    }
  }
}
