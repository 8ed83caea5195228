/*
 * Builds a copy of the storage in which the changed cross-section is stored under its own Id.
 * Every 1D element of the design member's 1D members is replaced by a clone that uses this
 * cross-section at both ends. Nothing changes unless the storage has cross-section and 1D element
 * containers and the cross-section is a library item.
 */
using GALVENO.StructModel.Structure;
using PrideZa.Store.Model;
using System;
using GALVENO.StructModel.Structure.Geometry;
using CI.DataModel;
using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using CI.Common.CheckMember;

namespace PrideZa.Store.Actions
{
    public class UpdateCssOfDesignMemberAction : SetStorageAction
    {
        public UpdateCssOfDesignMemberAction( ICrossSection changedCss, IDesignMember dm, ContainerStorageImmutable storage)
        {
            Storage = new ContainerStorageImmutable(storage);
            if (Storage.TryGetContainer(out IContainer<ICrossSection> cssContainer)
                && Storage.TryGetContainer(out IContainer<IElement1D> containerE1D))
            {
                if (changedCss is ILibraryItem libCss)
                {
                    ICrossSection css = null;
                    // A customized library item gets a shallow copy, and any other library item a
                    // full Clone. Both are stored under the original Id.
                    if (libCss.Flags == LibraryItemFlags.CustomizedLibraryItem)
                    {
                        ICrossSection cssClone = (changedCss as ICopyable).GetShallowCopy() as ICrossSection;
                        cssContainer.AddWithId(cssClone, changedCss.Id); // Customized library item already in store
                        css = cssClone;
                    }
                    else
                    {
                        ICrossSection cssClone = changedCss.Clone() as ICrossSection;
                        cssContainer.AddWithId(cssClone, changedCss.Id);
                        css = cssClone;
                    }
                    var elements = dm.Members.OfType<IMember1D>().SelectMany(m => m.Elements1D);
                    var dict = new Dictionary<int, IElement1D>();
                    foreach (var item in elements)
                    {
                        // Elements are cloned rather than edited, so the stored originals keep
                        // their cross-sections. Each clone keeps the original Id, and
                        // Dictionary.Add throws on a repeated Id.
                        IElement1D newElement1D = (item as ICloneable).Clone() as IElement1D;
                        newElement1D.Id = item.Id;
                        newElement1D.CrossSectionBegin = css;
                        newElement1D.CrossSectionEnd = css;
                        dict.Add(item.Id, newElement1D);
                    }
                    foreach (var item in dict.Values)
                    {
                        containerE1D.AddWithId(item, item.Id);
                    }
                }
            }
        }
    }
}
