/*
 * Wraps combination inputs and load cases as list items that carry a name, a description and an
 * optional ResultClassItem parent. CombinationItem derives its Type from the wrapped input: EC
 * inputs hold it directly, and other inputs encode it in Index, where 0 means ULS_Fundamental and
 * any other value means SLS_Characteristic. getCombiInput and Copy write Type and Evaluation back
 * in that same encoding. LoadCaseItem records the load group relation of every load case except
 * self-weight ones. StaticLoadGroups holds one process-wide group dictionary.
 */
using CI.SceneDrw2D;
using GALVENO.StructModel.Loading;
using System.ComponentModel;
using GALVENO.StructModel;
using PrideZa.BimImporter;
using System.Collections.Immutable;
using CI.DataModel;

namespace PrideZa.ViewModels
{
    public sealed class CombinationItem : LoadItemBase
    {
        public CombinationItem(ICombiInput combiInput)
        {
            this.Name = combiInput.Name;
            this.Description = combiInput.Description;
            this.Evaluation = combiInput.TypeCombination;
            this.CombiInput = combiInput;
            // SetType reads this.CombiInput, so it has to run after CombiInput is assigned; placed
            // earlier, it would dereference null.
            this.Type = this.SetType();
        }

        public CombinationItem(ICombiInput combiInput, ResultClassItem parent)
        {
            this.Name = combiInput.Name;
            this.Description = combiInput.Description;
            this.Evaluation = combiInput.TypeCombination;
            this.CombiInput = combiInput;
            this.Parent = parent;
            this.Type = this.SetType();
        }

        /// <summary>
        /// The input comes from the source's getCombiInput, so the source item's current Type and
        /// Evaluation are written into it before SetType reads them back.
        /// </summary>
        public CombinationItem(CombinationItem combiInput, ResultClassItem parent)
        {
            this.Name = combiInput.Name;
            this.Description = combiInput.Description;
            this.Evaluation = combiInput.Evaluation;
            this.CombiInput = combiInput.getCombiInput();
            this.Parent = parent;
            this.Type = this.SetType();
        }

        public ICombiInput CombiInput { get; set; }

        public TypeLinEnv Evaluation { get; set; }

        public TypeOfCombi_EC Type { get; set; }

        /// <summary>
        /// Id of the combination input
        /// </summary>
        public int GetCombiInputId()
        {
            return this.CombiInput.Id;
        }

        /// <summary>
        /// Creates a copy of combination input.
        /// </summary>
        /// <returns>copy of combination input</returns>
        public ICombiInput getCombiInput()
        {
            // Type and Evaluation are written to the object returned by CreateShallowCopy2, not to
            // this.CombiInput.
            ICombiInput combiInputCopy = ModelItemHelper.CreateShallowCopy2<ICombiInput>(this.CombiInput);
            ICombiInputEC combiInputCopyEc = combiInputCopy as ICombiInputEC;
            // EC inputs keep the type in TypeCombiEC, so Index is left as it was copied.
            if (combiInputCopyEc != null)
            {
                combiInputCopyEc.TypeCombiEC = this.Type;
                combiInputCopyEc.TypeCombination = this.Evaluation;
                return combiInputCopyEc;
            }

            combiInputCopy.TypeCombination = this.Evaluation;
            // Index acts as a two-state flag here: zero maps to ULS_Fundamental in SetType, any
            // other type is written as 1 so it reads back as SLS_Characteristic.
            if (this.Type == TypeOfCombi_EC.ULS_Fundamental)
            {
                combiInputCopy.Index = 0;
            }
            else
            {
                combiInputCopy.Index = 1;
            }

            return combiInputCopy;
        }

        /// <summary>
        /// Copies the values of this item to the given combination input.
        /// </summary>
        /// <param name="combiInput"></param>
        /// <returns>updated combination input</returns>
        public ICombiInput Copy(ICombiInput combiInput)
        {
            combiInput.Name = this.Name;
            // Id is taken from the wrapped input rather than from the target, so the target ends
            // up with the wrapped input's Id.
            combiInput.Id = this.CombiInput.Id;
            combiInput.Description = this.Description;

            ICombiInputEC combiInputCopyEc = combiInput as ICombiInputEC;
            if (combiInputCopyEc != null)
            {
                combiInputCopyEc.TypeCombiEC = this.Type;
                combiInputCopyEc.TypeCombination = this.Evaluation;
                return combiInputCopyEc;
            }           

            // Non-EC inputs get the evaluation mode and the type as Index, written as in
            // getCombiInput.
            combiInput.TypeCombination = this.Evaluation;
            combiInput.Index = this.Type == TypeOfCombi_EC.ULS_Fundamental ? 0 : 1;
            return combiInput;
        }

        /// <summary>
        /// Sets the type of combination input.
        /// </summary>
        /// <returns>type of combination input</returns>
        private TypeOfCombi_EC SetType()
        {
            // Example for a non-EC input: Index 0 gives ULS_Fundamental, and Index 2 gives
            // SLS_Characteristic, which getCombiInput or Copy would later write back as Index 1.
            ICombiInputEC combiInputEc = this.CombiInput as ICombiInputEC;
            if (combiInputEc != null)
            {
                return combiInputEc.TypeCombiEC;
            }

            if (this.CombiInput.Index == 0)
            {
                return TypeOfCombi_EC.ULS_Fundamental;
            }

            return TypeOfCombi_EC.SLS_Characteristic;
        }
    }

    public sealed class LoadCaseItem : LoadItemBase
    {
        public LoadCaseItem(ILoadCase loadCase)
        {
            this.Name = loadCase.Name;
            this.Description = loadCase.Description;
            this.LoadCase = loadCase;

            // Self-weight cases leave LoadGroup null. Every other case reads
            // loadCase.LoadGroup.Relation, so it needs a non-null LoadGroup.
            if (loadCase.LoadType != GALVENO.StructModel.Loading.LoadCaseType.Selfweight)
            {
                this.LoadGroup = new Relation?(loadCase.LoadGroup.Relation);
            }
        }

        /// <summary>
        /// Chains to the single-argument constructor, so the self-weight rule for LoadGroup applies
        /// here too.
        /// </summary>
        public LoadCaseItem(ILoadCase loadCase, ResultClassItem parent) 
            : this(loadCase)
        {
            this.Parent = parent;
        }

        /// <summary>
        /// Copies the fields directly, so both items refer to the same ILoadCase. LoadGroups is not
        /// copied.
        /// </summary>
        public LoadCaseItem(LoadCaseItem loadCase, ResultClassItem parent)
        {
            this.Name = loadCase.Name;
            this.Description = loadCase.Description;
            this.LoadGroup = loadCase.LoadGroup;
            this.LoadCase = loadCase.LoadCase;
            this.Parent = parent;
        }

        public ILoadCase LoadCase { get; set; }

        public Relation? LoadGroup { get; set; }

        /// <summary>
        /// No constructor shown sets this, so it stays null until a caller assigns it.
        /// </summary>
        public ImmutableDictionary<int, ILoadGroup> LoadGroups { get; set; }
    }

    public static class StaticLoadGroups
    {
        /// <summary>
        /// Static and publicly settable, so every reader sees whichever dictionary was assigned
        /// last, and it is null until then.
        /// </summary>
        public static ImmutableDictionary<int, ILoadGroup> LoadGroups { get; set; }
    }
}
