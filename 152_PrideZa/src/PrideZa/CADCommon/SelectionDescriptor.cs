/*
 * Describes a selection of Advance Steel model objects (a connection point, beams and connected
 * objects) and stores it as an XML file in a folder. Saving turns each ObjectId into an identifier
 * holding the object's unique id and entity handle, then XmlSerializer writes the result. Reading
 * deserializes the file and scans every model object to map the stored identifiers back to
 * ObjectIds. When a folder is given instead of a file name, the file is named from a hash of the
 * selected beams, and Id becomes one more than the largest Id among the .selection files already
 * in that folder.
 */
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.CADLink.UI;
using Autodesk.AdvanceSteel.Connection;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.DotNetRoots.Units;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.AdvanceSteel.Profiles;
using PrideZa.CADCommon;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace PrideZa.CADCommon
{
  public class SelectionDescriptor
  {
    protected const string extension = "selection";

    public SelectionDescriptor()
    {
    }

    public Point3d ConnectionPoint
    { get; set; }

    public List<ObjectId> Beams
    { get; set; }

    public List<Beam> SelectedBeams
    { get; set; }

    public List<ObjectId> ConectedObjects
    { get; set; }

    public int Id { get; set; }

    /// <summary>
    /// Import recommended welds
    /// </summary>
    public bool ImportRecommendedWelds { get; set; }

    /// <summary>
    /// Builds the file name from SelectedBeams, not from Beams. Sorting makes any order of the same
    /// beams give the same name: beams with ids 7 and 3 both give "3_7" before hashing. The sort
    /// compares strings, so "10" comes before "9".
    /// </summary>
    public string GetBeamsIdsString()
    {
      List<string> beamsids = new List<string>();

      if (SelectedBeams != null)
      {
        foreach (var beam in SelectedBeams)
        {
          beamsids.Add(beam.GetUniqueId().ToString());
        }

        beamsids.Sort();
      }

      string file = string.Join("_", beamsids.ToArray());

      return string.Format("Beam{0}", file.GetHashCode());
    }

    /// <summary>
    /// Turns the live ObjectId lists into handle and unique-id pairs. For each beam that uses a
    /// local coordinate system, its base beam is also written into Beams, so reading can find the
    /// base beam again.
    /// </summary>
    public virtual SelectionDescriptorSerializable GetForSerialize()
    {
      SelectionDescriptorSerializable sd = new SelectionDescriptorSerializable();

      sd.ConnectionPointX = this.ConnectionPoint.x;
      sd.ConnectionPointY = this.ConnectionPoint.y;
      sd.ConnectionPointZ = this.ConnectionPoint.z;
      sd.SelectedObjects = new List<Selectionidentificator>();

      // The connected objects go into SelectedObjects, which reading puts back into ConectedObjects;
      // ConectedObjects and Beams must both be set before saving, a null list throws here or below.
      foreach (var beam in ConectedObjects.Select(id => DatabaseManager.Open(id)).Where(o => o != null))
      {
        List<Selectionidentificator> selectedIdentificators = sd.SelectedObjects;

        Selectionidentificator selIdentificator = new Selectionidentificator();
        selIdentificator.SetCADgID(beam.GetUniqueId());
        selIdentificator.SetEntityHandle(beam.Handle);
        selectedIdentificators.Add(selIdentificator);
        beam.Close();
      }

      sd.Beams = new List<Selectionidentificator>();

      // Holds each base beam already added, keyed by unique id plus handle, so a base beam is
      // written once even when several selected elements share it.
      List<string> beamsids = new List<string>();
      foreach (var selObjectId in this.Beams)
      {
        FilerObject fObject = DatabaseManager.Open(selObjectId);
        if (fObject != null)
        {
          List<Selectionidentificator> selectedIdentificators = sd.Beams;

          Selectionidentificator selIdentificator = new Selectionidentificator();
          selIdentificator.SetCADgID(fObject.GetUniqueId());
          selIdentificator.SetEntityHandle(fObject.Handle);
          selectedIdentificators.Add(selIdentificator);


          ConstructionElement constructionElement = fObject as ConstructionElement;
          if (constructionElement != null)
          {
            if (constructionElement.GetIsLCS())
            {
              string idbeam;
              // The two parts are joined with no separator: unique id 12 and handle "3F" give
              // "123F".
              idbeam = constructionElement.GetCCSBaseBeam().GetUniqueId().ToString() + constructionElement.GetCCSBaseBeam().Handle;
              if (!beamsids.Contains(idbeam))
              {
                beamsids.Add(idbeam);
                List<Selectionidentificator> selectedIdentificatorsLCS = sd.Beams;

                Selectionidentificator selIdentificatorLCSCCS = new Selectionidentificator();
                selIdentificatorLCSCCS.SetCADgID(constructionElement.GetCCSBaseBeam().GetUniqueId());
                selIdentificatorLCSCCS.SetEntityHandle(constructionElement.GetCCSBaseBeam().Handle);
                selectedIdentificatorsLCS.Add(selIdentificatorLCSCCS);
              }
            }
          }

          // Each opened object is closed before the next one is opened.
          fObject.Close();
        }
      }

      sd.Id = this.Id;
      sd.ImportRecommendedWelds = this.ImportRecommendedWelds;

      return sd;
    }

    /// <summary>
    /// Restores the lists by looking at every object in the model. An entry counts only when both
    /// the handle and the unique id match, so an object that reuses a stored handle but has a
    /// different unique id is skipped.
    /// </summary>
    public virtual void SetAfterDeSerialize(SelectionDescriptorSerializable selectionSerialize)
    {
      this.ConnectionPoint = new Point3d(selectionSerialize.ConnectionPointX, selectionSerialize.ConnectionPointY, selectionSerialize.ConnectionPointZ);

      this.ConectedObjects = new List<ObjectId>();
      this.Beams = new List<ObjectId>();

      ObjectId[] modelObjects;
      DatabaseManager.GetModelObjectIds(out modelObjects);

      foreach (ObjectId objectId in modelObjects)
      {
        // Find gives the first entry with this handle, or null when there is none.
        Selectionidentificator connectedObject = selectionSerialize.SelectedObjects.Find(x => x.GetEntityHandle() == objectId.Handle);
        Selectionidentificator selectedObjects = selectionSerialize.Beams.Find(x => x.GetEntityHandle() == objectId.Handle);

        if (connectedObject != null || selectedObjects != null)
        {
          // The object is opened for write and is always closed in the finally block, even if a
          // check throws.
          FilerObject fObject = DatabaseManager.Open(objectId, FilerObject.eOpenMode.kForWrite);
          try
          {
            if (connectedObject != null && fObject != null)
            {
              if (fObject.Handle == connectedObject.GetEntityHandle())
              {
                if (fObject.GetUniqueId() == connectedObject.GetCADgID())
                {
                  this.ConectedObjects.Add(objectId);
                }
              }
            }

            if (selectedObjects != null)
            {
              if (!this.Beams.Contains(objectId) && fObject != null)
              {
                if (fObject.Handle == selectedObjects.GetEntityHandle())
                {
                  if (fObject.GetUniqueId() == selectedObjects.GetCADgID())
                  {
                    this.Beams.Add(objectId);
                  }
                }
              }

              // This second test adds the object when it uses a local coordinate system whose base
              // beam has the stored unique id and handle.
              ConstructionElement constructionElement = fObject as ConstructionElement;
              if (!this.Beams.Contains(objectId) && constructionElement != null)
              {
                if (constructionElement.GetIsLCS())
                {
                  if (constructionElement.GetCCSBaseBeam().GetUniqueId() == selectedObjects.GetCADgID())
                  {
                    if (constructionElement.GetCCSBaseBeam().Handle == selectedObjects.GetEntityHandle())
                    {
                      this.Beams.Add(objectId);
                    }
                  }
                }
              }
            }
          }
          finally
          {
            if (fObject != null)
            {
              fObject.Close();
            }
          }
        }
      }

      this.Id = selectionSerialize.Id;
      this.ImportRecommendedWelds = selectionSerialize.ImportRecommendedWelds;
    }
    /// <summary>
    /// Set outcast arguments by new read selection
    /// </summary>
    /// <param name="selectionSerialize"></param>
    public virtual void SetOutcast(SelectionDescriptorSerializable selectionSerialize)
    {
      this.ConnectionPoint = new Point3d(selectionSerialize.ConnectionPointX, selectionSerialize.ConnectionPointY, selectionSerialize.ConnectionPointZ);

      this.ConectedObjects = new List<ObjectId>();
      this.Beams = new List<ObjectId>();

      ObjectId[] modelObjects;
      DatabaseManager.GetModelObjectIds(out modelObjects);

      foreach (ObjectId objectId in modelObjects)
      {
        FilerObject fObject = DatabaseManager.Open(objectId);
        try
        {
          if (!this.ConectedObjects.Contains(objectId))
          {
            if (fObject != null)
            {
              // Exists runs the lambda on each stored entry. A null SelectedObjects list throws
              // here.
              if (selectionSerialize.SelectedObjects.Exists(x => x.GetCADgID() == fObject.GetUniqueId()))
              {
                this.ConectedObjects.Add(objectId);
              }
            }
          }
          if (!this.Beams.Contains(objectId) && fObject != null)
          {
            if (selectionSerialize.Beams.Exists(x => x.GetCADgID() == fObject.GetUniqueId()))
            {
              this.Beams.Add(objectId);
            }
          }
        }
        finally
        {
          if (fObject != null)
          {
            fObject.Close();
          }
        }
      }
      this.Id = selectionSerialize.Id;
      this.ImportRecommendedWelds = selectionSerialize.ImportRecommendedWelds;
    }

    /// <summary>
    /// Generate Id for new file.
    /// </summary>
    /// <param name="path"></param>
    public void GenerateId(string path)
    {
      // An Id of zero or less means none has been given yet. If the folder already holds Ids 1 and
      // 4, the new Id is 5. An empty folder gives Id 1.
      if (this.Id <= 0)
        this.Id = GetLastId(path) + 1;
    }


    /// <summary>
    /// A path without an extension is taken as a folder, and the name comes from GetBeamsIdsString.
    /// A path such as "out.selection" is used as the file as it stands, and no Id is generated.
    /// FileMode.Create overwrites an existing file.
    /// </summary>
    public void Save(string path)
    {
      string fullPath;

      fullPath = path;
      if (!Path.HasExtension(path))
      {
        this.GenerateId(path);
        fullPath = Path.Combine(path, this.GetBeamsIdsString() + ".selection");
      }

      SelectionDescriptorSerializable selectionDescriptorSerializable = this.GetForSerialize();

      StreamWriter streamWriter = new StreamWriter(new FileStream(fullPath, FileMode.Create, FileAccess.Write), Encoding.UTF8);
      try
      {
        XmlSerializer serializer = new XmlSerializer(typeof(SelectionDescriptorSerializable));
        serializer.Serialize(streamWriter, selectionDescriptorSerializable);

      }
      finally
      {
        if (streamWriter != null)
          streamWriter.Close();
      }
    }

    /// <summary>
    /// Writes the given object instead of building one from this instance. The file name and Id
    /// still come from this instance's SelectedBeams and Id.
    /// </summary>
    public void Save(string path, SelectionDescriptorSerializable selectionDescriptorSerializable)
    {
      string fullPath;

      fullPath = path;
      if (!Path.HasExtension(path))
      {
        this.GenerateId(path);
        fullPath = Path.Combine(path, this.GetBeamsIdsString() + ".selection");
      }

      StreamWriter streamWriter = new StreamWriter(new FileStream(fullPath, FileMode.Create, FileAccess.Write), Encoding.UTF8);
      try
      {
        XmlSerializer serializer = new XmlSerializer(typeof(SelectionDescriptorSerializable));
        serializer.Serialize(streamWriter, selectionDescriptorSerializable);
      }
      finally
      {
        if (streamWriter != null)
          streamWriter.Close();
      }
    }
    /// <summary>
    /// Fills this instance from the file. The model must be available, because SetAfterDeSerialize
    /// scans its objects.
    /// </summary>
    public void Read(string path)
    {
      XmlSerializer serializer = new XmlSerializer(typeof(SelectionDescriptorSerializable));

      StreamReader streamReader = File.OpenText(path);
      try
      {
        SelectionDescriptorSerializable selDS = (SelectionDescriptorSerializable)serializer.Deserialize(streamReader);

        // Closing before SetAfterDeSerialize frees the file during the model scan. The second
        // Close in finally has no further effect.
        streamReader.Close();
        this.SetAfterDeSerialize(selDS);
      }
      finally
      {
        if (streamReader != null)
          streamReader.Close();
      }


    }

    /// <summary>
    /// Loads every .selection file in the folder into a dictionary keyed by Id. A missing folder
    /// gives an empty dictionary.
    /// </summary>
    public static Dictionary<int, SelectionDescriptor> ReadSelectionFiles(string path)
    {
      Dictionary<int, SelectionDescriptor> selDescriptors = new Dictionary<int, SelectionDescriptor>();
      if (Directory.Exists(path))
      {
        string[] files = Directory.GetFiles(path, "*.selection");

        foreach (string file in files)
        {
          if (Path.HasExtension(file))
          {
            try
            {
              SelectionDescriptor selDesc = new SelectionDescriptor();
              selDesc.Read(file);
              // A file that fails to parse, or whose Id is already a key, throws here. The empty
              // catch skips that file, so with duplicate Ids the file listed first by GetFiles is
              // kept.
              selDescriptors.Add(selDesc.Id, selDesc);
            }
            catch (Exception)
            {
            }

          }
        }
      }

      return selDescriptors;
    }

    /// <summary>
    /// Fully reads and resolves every file just to find the highest Id. It returns 0 when there is
    /// none, so GenerateId starts at 1.
    /// </summary>
    private static int GetLastId(string path)
    {
      Dictionary<int, SelectionDescriptor> selDescriptors = SelectionDescriptor.ReadSelectionFiles(path);

      if (selDescriptors.Count == 0)
        return 0;
      else
        return selDescriptors.Keys.Max();
    }
  }
}
