using System.Collections.Immutable;
using System.IO;
using GALVENO.StructModel;
using StructuralModelTools.Creator;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Message;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The checkbot's import messages file (026's writer and reader): the creator's message about an
	/// open model's element goes to the file and comes back with its element.
	/// </summary>
	public class OpenMessagesFileTests
	{
		[Fact]
		public void ImportMessagesFile_KeepsTheMessagesElement()
		{
			OpenModel openModel = new OpenModel();
			var element = new SyneLin.OpenModel.Model.Element1D { Id = 7, Name = "E7", CrossSectionBegin = new ReferenceElement { TypeName = "CrossSectionComponent", Id = 9 } };
			openModel.AddObject(element);
			OpenMessages messages = new OpenMessages();
			new StructuralModelCreator(new StructuralModel()).Create(openModel, ref messages);

			string path = Path.GetTempFileName();
			try
			{
				ValroTra.DriveResolverImageEventArgs.ToggleVector(path, messages.Messages.ToImmutableList());
				ImmutableList<OpenMessage> read = ValroTra.FunctionContextImageEventArgs.ToggleVector(path);

				OpenMessage message = Assert.Single(read, m => m.Number == MessageNumber.UnknownReferenceInProperty);
				var readElement = Assert.IsType<SyneLin.OpenModel.Model.Element1D>(message.OpenObject1);
				Assert.Equal(7, readElement.Id);
				Assert.Equal("CrossSectionBegin", message.Description);
			}
			finally
			{
				File.Delete(path);
			}
		}
	}
}
