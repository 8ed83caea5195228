/*
 * Common base for restraint handlers, in which each derived class supplies its restraint type.
 * Creation requests go through a multimethod dispatcher that the constructor builds from
 * CreateRestraintObject, and CreateRestraintObject invokes that dispatcher with the type and
 * returns its ReturnValue.
 */
using System;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.HandlerBase;
using GALVENO.Services.ServiceOne;
using GALVENO.StructModel;
using GALVENO.StructModel.Geom;
using GALVENO.StructModel.Structure;

using System.Windows;
using CI.Common.MultiMethods;

namespace GALVENO.UI.Services.ServiceOne
{
    public abstract class RestraintHandlerBase : Handler
    {
        /// <summary>
        /// Restraint element being created, shared with derived handlers.
        /// </summary>
        protected ElementBase ltbRestraintsObjectTemp = null;
        protected StructureItemFactory structItemFactoryPlain = new StructureItemFactory(null);
        StructuralModel structModel = null;
        protected MultiMethod.Func<LTBRestraintType, bool> createObject;
        protected bool CreateRestraintObject(LTBRestraintType type)
        {
            return createObject.Invoke(type).ReturnValue;
        }

        
        protected RestraintHandlerBase(IHandlerController handlerController, StructuralModel structuralModel)
            : base(handlerController)
        {
            structModel = structuralModel;
            // Assigned in the base constructor, so createObject is already set before any derived
            // code can call CreateRestraintObject.
            createObject = Dispatcher.Func<LTBRestraintType, bool>(CreateRestraintObject);
        }

        /// <summary>
        /// Each derived handler defines where its restraint type is stored and how it is changed.
        /// </summary>
        protected abstract LTBRestraintType RestraintType { get; set; } 
       
    }
}
