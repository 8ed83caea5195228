/*
 * Opens and closes the group of solver output files for one task, building each file path from the
 * task name plus an extension taken from SolverFileK2.filExt. OnOpen chooses the names from the
 * computation type and from the result type in the settings. It then memory-maps the 2D force
 * values and opens the SolverFile handles, some of them only for static or dynamic analysis. In
 * write mode each index table is loaded from its file when that file exists and is otherwise saved
 * from the source instance; in read mode every table is loaded from disk. SetOpen(true) runs only
 * when OnOpen reaches its end, and OnClose releases every handle, table and mapping that is not
 * null.
 */
using System;
using System.IO;
using System.IO.MemoryMappedFiles;

using AnalysisModel;
using GALVENO.FileIO;


namespace GALVENO.Results
{
  // Solver output files.
  public partial class SolverK2Files : IDisposable
  {
    ///<summary>Open solver files.</summary>
    /// <param name="typeCalc">Computation type.</param>
    /// <param name="nameFileBezExt">Name of task file without extension.</param>
    /// <param name="write">If it is true, open for writing. If it is false, only open for reading.</param>
    public void OnOpen( Int64 typeCalc, SolverAnalysisType solverAnalysisType,
      string nameFileBezExt, IResultsSettings ResultSettings, StructModel.IStructuralModel structuralModel,
      IResultsLocation resultsLocation = null, bool write = false, SolverK2Files source = null )
    {
      // Marks the object closed first, so any early return below leaves it not open, including the
      // one for an unsupported calc type.
      SetOpen( false );

      // Set before any file is opened; the write flag also decides below whether a missing
      // required file aborts the open.
      IsWriting = write;

      string nameFile21 = string.Empty;
      string nameFile22 = string.Empty;
      string nameFile23 = string.Empty;
      string nameFile25 = string.Empty;
      string nameFile30 = string.Empty;
      string nameFile30le = string.Empty;
      string nameFile30ple = string.Empty;
      string nameFile30s = string.Empty;
      string nameFile30ac = string.Empty;
      string nameFile30acg = string.Empty;
      string nameFile30acgls = string.Empty;
      string nameFile30rdc = string.Empty;
      string nameFile30acls = string.Empty;
      string nameFile30glsle = string.Empty;
      string nameFile30glsse = string.Empty;
      string nameFile30glsls = string.Empty;
      string nameFile30glsrdc = string.Empty;
      string nameFile80 = string.Empty;
      string nameFile80c = string.Empty;
      string nameFile90 = string.Empty;
      string nameFile90r = string.Empty;
      string nameFile90rle = string.Empty;
      string nameFile90rse = string.Empty;
      string nameFile90rls = string.Empty;
      string nameFileWarn = string.Empty;
      string nameFileWarnK2 = string.Empty;

      // CalcType is stored even when the type is unsupported and the method returns straight
      // after.
      CalcType = typeCalc;
      // Only computation type 1001 has a file set; for any other value every name stays empty and
      // the method returns with the object closed.
      if( typeCalc == 1001 )
      {
        nameFile21      = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.Status2100];
        nameFile30rdc   = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.Supports];
        nameFile22      = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.MeshLinks];
        nameFile30acls  = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.AttachedLinesLoads];
        nameFile30      = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.Stage01];
        nameFile30glsls = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.RibSurfaceLoads];
        nameFile90rse   = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.SurfaceReactions];
        nameFile90rls   = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.RbsReactions];
        nameFileWarn    = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.InputWarning];
        nameFileWarnK2  = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.ProcessingWarning];

        // Local internal forces and the participation and vibration result types use the
        // project-information pair of extensions; every other result type uses the element pair.
        // These two names feed filer04 and the 1D element seek table.
        if( ( ResultsSettings.GetTypeResults( ResultSettings ) == TypeResults.IntrnForce &&
              ResultSettings.GetInternalForceDirection() == InternalForceDirection.Local ) ||
            ResultsSettings.GetTypeResults( ResultSettings ) == TypeResults.ParticipationFactors || 
            ResultsSettings.GetTypeResults( ResultSettings ) == TypeResults.Vibration || 
            ResultsSettings.GetTypeResults( ResultSettings ) == TypeResults.VibrationEigenvalues || 
            ResultsSettings.GetTypeResults( ResultSettings ) == TypeResults.VibrationEffectiveMass )
        {
          nameFile25      = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.ProjectInformation];
          nameFile30glsse = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.ProjectInformationPostProc];
        }
        else
        {
          nameFile25      = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.Elements];
          nameFile30glsse = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.ElementProperties];
        }
        // Only deformations in the local direction switch to the display and rib-load names; these
        // paths back filer03 and the secondary 1D seek table.
        if( ResultsSettings.GetTypeResults( ResultSettings ) == TypeResults.Deformation &&
            ResultsSettings.GetDeformationDirection( ResultSettings ) == DeformationDirection.Local )
        {
          nameFile23      = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.Display];
          nameFile30glsle = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.PfiRibLoadEle];
        }
        else
        {
          nameFile23      = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.Displacements];
          nameFile30glsle = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.PfiAttachedLineEle];
        }
        nameFile30ple    = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.PfiLoadEle];
        nameFile80       = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.ConvergenceRateFull];
        nameFile30acg    = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.AttachedSurface];
        nameFile90r      = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.Reactions];
        nameFile30acgls  = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.AttachedSurfaceRibs];
        nameFile90rle    = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.ElementReactions];
        nameFile30s      = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.AttachedRigidBody];
        nameFile80c      = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.ConvergenceRate];
        nameFile30ac     = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.AttachedLines];
        nameFile90       = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.ResInternalForces];
        nameFile30le     = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.LoadEle];
        nameFile30glsrdc = nameFileBezExt + SolverFileK2.filExt[(int)ESolverFileK2.PfiRibLoadSur];
      }
      else
        { SetOpen( false ); return; }
      // Runs before any SolverFile is opened; a missing or empty Stage01 file leaves
      // forces2DValues as it was.
      LoadFloatArray( nameFile30, ref forces2DValues );
      filer01 = new SolverFile();
      // When reading, a failure to open the status file or the mesh-link file ends the open
      // through Open_End; when writing, the result is ignored here.
      bool ret01 = SolverFile.openFiles( filer01, nameFile21, write );
      if( ( !write ) && ( !ret01 ) ) { Open_End(); return; }
      filer02 = new SolverFile();
      bool ret02 = SolverFile.openFiles( filer02, nameFile22, write );
      if( ( !write ) && ( !ret02 ) ) { Open_End(); return; }
      // These six handles are created only for static or dynamic analysis, and their open results
      // never stop the method; OnClose skips any that stay null.
      if( solverAnalysisType == SolverAnalysisType.Static || solverAnalysisType == SolverAnalysisType.Dynamic )
      {
        filer09 = new SolverFile();
        bool ret09 = SolverFile.openFiles( filer09, nameFile30ple, write );
        filer20 = new SolverFile();
        bool ret20 = SolverFile.openFiles( filer20, nameFile30acg, write );
        filer22 = new SolverFile();
        SolverFile.openFiles( filer22, nameFile30acgls, write );
        filer10 = new SolverFile();
        bool ret10 = SolverFile.openFiles( filer10, nameFile30s, write );
        filer16 = new SolverFile();
        SolverFile.openFiles( filer16, nameFile30ac, write );
        filer06 = new SolverFile();
        bool ret06 = SolverFile.openFiles( filer06, nameFile30le, write );
      }
      // Writing always creates the displacement handle and aborts if it cannot be opened; reading
      // opens it only when the file already exists, so filer03 may remain unset.
      if( write )
      {
        filer03 = new SolverFile();
        bool ret03 = SolverFile.openFiles( filer03, nameFile23, write );
        if( !ret03 ) { Open_End(); return; }
      }
      else if( FileUtilities.FileExists( nameFile23 ) )
      {
        filer03 = new SolverFile();
        bool ret03 = SolverFile.openFiles( filer03, nameFile23, write );
      }
      filer04 = new SolverFile();
      bool ret04 = SolverFile.openFiles( filer04, nameFile25, write );
      if( ( !write ) && ( !ret04 ) ) { Open_End(); return; }
      // The processing-warning file is optional: it is opened only when present, and only a failed
      // read of an existing file ends the open.
      if( FileUtilities.FileExists( nameFileWarnK2 ) )
      {
        filer55 = new SolverFile();
        bool ret55r = SolverFile.openFiles( filer55, nameFileWarnK2, write );
        if( ( !write ) && !( ret55r ) )
          { Open_End(); return; }
      }
      // The surface-reactions file goes through Int64BlockFile whatever the write mode is, and its
      // result is not checked.
      files99 = new Int64BlockFile();
      bool ret99w = files99.Open( nameFile90rse );

      // loadedVersion is reset to 0 again in OnClose.
      loadedVersion = getVersion();
      // Conversion factors come only from a supplied structural model; opening the reaction file
      // and adding load-control-section factors also needs that file on disk and a results
      // location.
      if( structuralModel != null )
      {
        getConversionFactorsFomStructModel( structuralModel, out cfactorsK2 );
        if( FileUtilities.FileExists( nameFile90rls ) && resultsLocation != null )
        {
          filer99 = new SolverFile();
          bool ret99r = SolverFile.openFiles( filer99, nameFile90rls, write );
          factorLoadControlSectionsFromStructModel( ref cfactorsK2, structuralModel, resultsLocation );
        }
      }

      // In write mode each index table is loaded from its file when that file exists; otherwise
      // the matching table of source is saved under the new name. So source must be non-null
      // whenever one of these files is missing.
      if( write )
      {
        if( FileUtilities.FileExists( nameFile30rdc ) )
        {
          loadSeeker( nameFile30rdc, deformationSeeker );
        }
        else
        {
          saveSeeker( nameFile30rdc, source.deformationSeeker );
          setDeformationFile( nameFile30rdc );
        }

        if( FileUtilities.FileExists( nameFile30acls ) )
        {
          loadNodeIndexMap( nameFile30acls, nodeIndexMap );
        }
        else
        {
          saveNodeIndexMap( nameFile30acls, source.nodeIndexMap );
          setNodeIndexFile( nameFile30acls );
        }
        if( FileUtilities.FileExists( nameFile30glsle ) )
        {
          // The 1D tables load through the static SeekTable1D.Load, while the other tables use
          // instance helpers.
          SeekTable1D.Load( nameFile30glsle, secondarySeekers1D );
          setSecondary1DFile( nameFile30glsle );
        }
        else
        {
          saveSeekTable1D( nameFile30glsle, source.secondarySeekers1D );
          setSecondary1DFile( nameFile30glsle );
        }
        if( FileUtilities.FileExists( nameFile30glsse ) )
        {
          SeekTable1D.Load( nameFile30glsse, elem1DSeekTable );
          setElem1DFile( nameFile30glsse );
        }
        else
        {
          saveSeekTable1D( nameFile30glsse, source.elem1DSeekTable );
          setElem1DFile( nameFile30glsse );
        }

        if( FileUtilities.FileExists( nameFile30glsls ) )
        {
          loadSeekTable2D( nameFile30glsls, forces2DSeekTable );
        }
        else
        {
          saveSeekTable2D( nameFile30glsls, source.forces2DSeekTable );
          setForces2DFile( nameFile30glsls );
        }
      }
      else
      {
        // Reading loads every index file unconditionally and expects each to exist; only the
        // input-warning file is checked first.
        loadSeeker( nameFile30rdc, deformationSeeker );
        setDeformationFile( nameFile30rdc );
        loadNodeIndexMap( nameFile30acls, nodeIndexMap );
        setNodeIndexFile( nameFile30acls );
        SeekTable1D.Load( nameFile30glsle, secondarySeekers1D );
        setSecondary1DFile( nameFile30glsle );
        SeekTable1D.Load( nameFile30glsse, elem1DSeekTable );
        setElem1DFile( nameFile30glsse );
        loadSeekTable2D( nameFile30glsls, forces2DSeekTable );
        if ( FileUtilities.FileExists( nameFileWarn ) )
        {
          loadInputWarnings( nameFileWarn, inputWarnings );
        }
        // The stress, criteria, local deformation, foundation and contact-stress tables are loaded
        // only when reading a static or dynamic analysis.
        if( solverAnalysisType == SolverAnalysisType.Static || solverAnalysisType == SolverAnalysisType.Dynamic )
        {
          setStress2DFile( nameFile30glsrdc );
          loadSeekTable2D( nameFile30glsrdc, stress2DSeekTable );
          setStressIndexFile( nameFile80 );
          loadStressIndex( nameFile80, stressIndex );
          setCriteriaFile( nameFile90r );
          loadSeekTable( nameFile90r, criteriaSeekTable );
          setLocalDeformationFile( nameFile90rle );
          loadLocalDeformation( nameFile90rle, localDeformationSeekTable );
          setFoundationFile( nameFile80c );
          loadSeekTable( nameFile80c, foundationSeekTable );
          setContactStressFile( nameFile90 );
          loadSeeker( nameFile90, contactStressSeekTable );
        }
      }
      // Reached only when no early return happened along the way.
      SetOpen( true );
    }

    /// <summary>
    /// Maps the file read-only and copies it into a new float array of fileLength/4 elements, four
    /// bytes per float; a 4000-byte file, for example, gives 1000 values. The mapping stays in
    /// forces2DMappedFile so that OnClose can dispose it, and only the view accessor is disposed
    /// here.
    /// </summary>
    private void LoadFloatArray( string fileName, ref float[] values )
    {
      // A missing file counts as zero length, so a missing file and an empty file both return with
      // values untouched.
      long fileLength = File.Exists( fileName ) ? new FileInfo( fileName ).Length : 0;
      if( fileLength < 1 )
        return;

      // Bytes past the last multiple of four are dropped by the integer division; 4002 bytes still
      // give 1000 values.
      int length = (int)fileLength / 4;
      long offset = 0;
      try 
      {
        forces2DMappedFile = MemoryMappedFile.CreateFromFile( fileName, FileMode.Open, null, 0, MemoryMappedFileAccess.Read );

        MemoryMappedViewAccessor accessor = forces2DMappedFile.CreateViewAccessor( offset, fileLength, MemoryMappedFileAccess.Read );

        values = new float[length];

        int size = accessor.ReadArray<float>( 0, values, 0, length );

        accessor.Dispose();
      }
      catch( Exception ex )
      {
        // Any failure while mapping or reading is written to the console and swallowed, so OnOpen
        // carries on with whatever values holds.
        Console.WriteLine( ex );
      }
    }

    /// <summary> Closes the solver output files. </summary>
    public void OnClose()
    {

      // Each handle is closed only if it was created, because OnOpen creates several of them only
      // under conditions.
      if( filer01 != null )
        SolverFile.closeFiles( filer01 );
      if( filer02 != null )
        SolverFile.closeFiles( filer02 );
      if( filer03 != null )
        SolverFile.closeFiles( filer03 );
      if( filer04 != null )
        SolverFile.closeFiles( filer04 );
      if( filer06 != null )
        SolverFile.closeFiles( filer06 );
      if( filer09 != null )
        SolverFile.closeFiles( filer09 );
      if( filer20 != null )
        SolverFile.closeFiles( filer20 );
      if( filer22 != null )
        SolverFile.closeFiles( filer22 );
      if( filer10 != null )
        SolverFile.closeFiles( filer10 );
      if( filer16 != null )
        SolverFile.closeFiles( filer16 );
      if( filer55 != null )
        SolverFile.closeFiles( filer55 );
      if ( files99 != null )
        files99.Close();
      if ( filer99 != null )
        SolverFile.closeFiles( filer99 );
      // Version and open flag are reset after the file handles are closed and before the index
      // tables are released.
      loadedVersion = 0;
      IsOpen        = false;

      // Tables held as file streams are released through SolverFile.deleteFileStream and the
      // others through Dispose; the same null check guards each one.
      if ( deformationSeeker != null )
        SolverFile.deleteFileStream( deformationSeeker );
      if( nodeIndexMap != null )
        nodeIndexMap.Dispose();
      if ( secondarySeekers1D != null )
        secondarySeekers1D.Dispose();
      if ( elem1DSeekTable != null )
        elem1DSeekTable.Dispose();
      if ( forces2DSeekTable != null )
        SolverFile.deleteFileStream( forces2DSeekTable );
      if ( stress2DSeekTable != null )
        SolverFile.deleteFileStream( stress2DSeekTable );
      if ( stressIndex != null )
        stressIndex.Dispose();
      if ( criteriaSeekTable != null )
        SolverFile.deleteFileStream( criteriaSeekTable );
      if ( localDeformationSeekTable != null )
        SolverFile.deleteFileStream( localDeformationSeekTable );
      if ( foundationSeekTable != null )
        SolverFile.deleteFileStream( foundationSeekTable );
      if ( fileSeeker15 != null )
        SolverFile.deleteFileStream( fileSeeker15 );
      if ( contactStressSeekTable != null )
        SolverFile.deleteFileStream( contactStressSeekTable );
      if ( inputWarnings != null )
        inputWarnings.Dispose();
      // The mapping and the float array are set to null after disposal, so a second OnClose skips
      // this block and forces2DValues no longer holds the copied values.
      if ( forces2DMappedFile != null )
      {
        forces2DMappedFile.Dispose();
        forces2DMappedFile = null;
        forces2DValues = null;
      }
    }
  }
}
