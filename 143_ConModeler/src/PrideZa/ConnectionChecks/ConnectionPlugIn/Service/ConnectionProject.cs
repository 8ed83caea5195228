/*
 * Loads a connection project from an IProjectContent stream by XML-deserializing it into a
 * ConDataContract kept in Data. GetConnection and GetProjectInfo both read Data, so Open has to
 * run first; before that, Data is null and both calls end in a NullReferenceException. Individual
 * connections are built on demand through a ConnInProjectFactory that shares the IMprlManager
 * given to the constructor.
 */
using GALVENO.StructModel.Structure;
using CI.WSTransmitter;
using ConModeler.Data;
using ConModeler.Service;
using SyneLin.Common;
using SyneLin.MPRL;
using SyneLin.OpenModel.Connection;
using PrideZa.Public;
using System;
using System.IO;
using System.Linq;

namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service
{
  public class ConnectionProject : IConnectionProject
  {
    private IProjectContent projectContent;
    private IConnInProjectFactory projectFactory;

    private ConProjectInfo projectInfo;

    private ConDataContract data;

    public ConnectionProject(IMprlManager mprlManager, IProjectContent content)
    {
      this.projectContent = content;
      this.projectFactory = new ConnInProjectFactory(mprlManager);
    }


    public ConDataContract Data
    {
      get
      {
        return data;
      }
      private set
      {
        data = value;
      }
    }

    public void Close()
    {
      throw new NotImplementedException();
    }

    public IConnectionInProject GetConnection(int connectionId)
    {
      return this.projectFactory.Create(this.Data, connectionId);
    }

    public ConProjectInfo GetProjectInfo()
    {
      // Builds a new info snapshot on every call. DesignCode is the ToString text of CountryCode,
      // and the connection list follows the dictionary's enumeration order.
      projectInfo = new ConProjectInfo()
      {
        Name = Data.ProjectData.Name,
        Description = Data.ProjectData.Description,
        Author = Data.ProjectData.Author,
        Date = Data.ProjectData.Date,
        ProjectNumber = Data.ProjectData.Number,
        DesignCode = Data.ProjectData.CountryCode.ToString(),
        Connections = Data.Connections.Select(c => DataHelpers.GetConnInfo(c.Value)).ToList()
      };
      return projectInfo;
    }

    public void New()
    {
      throw new NotImplementedException();
    }

    public void Open()
    {
      // The using block disposes the stream once deserialization has finished, even if reading
      // throws.
      using (var stream = this.projectContent.Get(""))
      {
        this.ReadFromStream(stream);
      }
    }

    private ConDataContract ReadFromStream(System.IO.Stream stream)
    {
      // The as-cast leaves Data null when the deserialized object is not a ConDataContract, rather
      // than throwing.
      this.Data = DataSerializer.ReadXML(stream, typeof(ConDataContract)) as ConDataContract;
      return this.Data;
    }
  }
}
