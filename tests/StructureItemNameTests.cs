using System;
using System.Collections.Generic;
using GALVENO.StructModel.Structure;
using GALVENO.StructuralModelPresenterGUI.StructuralPresenterView.Converter;
using Xunit;

public class StructureItemNameTests
{
    private sealed class SubStructure : ISubStructure
    {
        public Guid ContainerID => Guid.Empty;
        public int Id { get; set; }
        public string Name { get; set; }
        public int SubStructureNo { get; set; }
        public ISubStructureGeometry Geometry => null;
        public ISubStructureDesignMembers DesignMembers => null;
        public void Modify() { }
        public void NotifyAllChanges() { }
        public int CompareTo(object obj) => 0;
    }

    [Fact]
    public void UnnamedSubstructurePickedAloneShowsItsNumber()
    {
        // the presenter's selection: a list holding one substructure that has no name
        var picked = new List<object> { new SubStructure { SubStructureNo = 3 } };

        object shown = SelectedStructureItemNameConverter.Instance.Convert(picked, typeof(string), null, null);

        Assert.Equal("ST_3", shown);
    }
}
