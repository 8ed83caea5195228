using System.Linq;
using System.Windows;
using GALVENO.StructModel.Libraries.Material;
using PrideZa.SMember.ViewModels.Materials;
using Xunit;

namespace Tests
{
	public class MemberMaterialDiagramTests
	{
		// The member app's material diagram dialog: a row is added, edited into a point whose stress
		// falls below the one before it (flagged, the list kept in strain order), removed again, and
		// the diagram saved back, which closes the dialog. The base point can't be removed.
		[Fact]
		public void EditedDiagramIsSortedCheckedAndSaved()
		{
			var curve = new MaterialStressStrainCurve(new[] { new Point(0, 0), new Point(0.001, 200), new Point(0.002, 350) });
			var vm = new MaterialDiagramDialogVM(curve);
			bool closed = false;
			vm.DialogClosed = () => closed = true;

			vm.AddPtCommand.Execute(null);
			Assert.Equal(4, vm.Points.Count);
			vm.SelectedItem = vm.Points[3];
			vm.SelectedItem.Eps = 0.0015;
			vm.SelectedItem.Sigma = 100;

			Assert.Equal(new[] { 0, 0.001, 0.0015, 0.002 }, vm.Points.Select(p => p.Eps));
			MaterialDiagramPoint edited = vm.Points[2];
			Assert.False(edited.IsValid);
			Assert.Equal("SMemberMaterialResults_PointValidateMsg", edited.ErrorMsg);
			Assert.True(vm.Points[3].IsValid);

			Assert.True(vm.RemovePtCommand.CanExecute(null));
			vm.RemovePtCommand.Execute(null);
			vm.SaveMatDataCommand.Execute(null);

			Assert.True(closed);
			Assert.Equal(new[] { new Point(0, 0), new Point(0.001, 200), new Point(0.002, 350) }, vm.MatDiagData.SigmaStrainPoints);

			vm.SelectedItem = vm.Points[0];
			Assert.False(vm.RemovePtCommand.CanExecute(null));
		}
	}
}
