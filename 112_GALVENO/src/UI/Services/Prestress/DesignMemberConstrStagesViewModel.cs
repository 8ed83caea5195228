/*
 * Presents a design member's construction stages with each stage's time measured from the member's
 * local stage time, plus a display name for each. The constructor and each accepted change of
 * LocalStageTime call Update, which rebuilds ConstructionStages from the view model's
 * PrestressedAttribute so the list keys follow the current local time. Each row also passes its
 * Check flag through to the underlying stage.
 */
using CI.Common;
using GALVENO.Services.Prestress;
using GALVENO.UI.Services.Prestress.Properties;
using System.Linq;
using System.Collections.Generic;

namespace GALVENO.UI.Services.Prestress
{
    public class DesignMemberConstrStagesViewModel : NotifyPropertyChangedImpl
    {
        private DesignMemberViewModel viewModel;

        public DesignMemberConstrStagesViewModel(DesignMemberViewModel designMember)
        {
            viewModel = designMember;
            Update();
        }

        #region Properties

        /// <summary>
        /// Reads through to the attribute and returns 0 when the view model or its attribute is
        /// missing. In that case the setter ignores the write, and it also ignores a value equal to
        /// the current one.
        /// </summary>
        public double LocalStageTime
        {
            get
            {
                if ((viewModel != null) && (viewModel.PrestressedAttribute != null))
                {
                    return viewModel.PrestressedAttribute.LocalStageTime;
                }
                return 0;
            }
            set
            {
                if ((value != this.LocalStageTime) && (viewModel != null) && (viewModel.PrestressedAttribute != null))
                {
                    // With two or more stages, the value is capped at the gap between the two
                    // earliest stage times minus 259200. For example, stages at 0 and 1000000 give
                    // a cap of 740800, so setting 800000 stores 740800. The cap uses the stages'
                    // own times, not the relative Keys.
                    KeyValuePair[] pair = ConstructionStages.OrderBy( i => i.Value.Stage.Time).ToArray();
                    if (pair.Length > 1)
                    {
                        double fromNextStageTimeInSeconds = pair[1].Value.Stage.Time - pair[0].Value.Stage.Time - 259200;
                        if (value > fromNextStageTimeInSeconds)
                        {
                            viewModel.PrestressedAttribute.LocalStageTime = fromNextStageTimeInSeconds;
                            // Update runs before the notification so that listeners read the
                            // rebuilt stage list.
                            Update();
                            OnPropertyChanged("LocalStageTime");
                            return;
                        }
                    }
                    viewModel.PrestressedAttribute.LocalStageTime = value;
                    Update();
                    OnPropertyChanged("LocalStageTime");
                }
            }
        }

        public List<KeyValuePair> ConstructionStages { get; private set; }

        #endregion Properties

        #region Methods

        internal void Update()
        {
            IPrestressedAttribute pDesignMemberAttribute = null;
            if (viewModel != null)
            {
                pDesignMemberAttribute = viewModel.PrestressedAttribute;
            }
            if (pDesignMemberAttribute != null)
            {
                var lstConstructionStages = new List<KeyValuePair>(pDesignMemberAttribute.ConstructionStages.Count);
                foreach (var stage in pDesignMemberAttribute.ConstructionStages.OrderBy(st => st.Stage.Time))
                {
                    // Stages earlier than the local time are clamped to 0. With a local time of
                    // 250, a stage at 100 gets key 0 and a stage at 400 gets key 150.
                    double pTimeInSeconds = System.Math.Max(stage.Stage.Time - pDesignMemberAttribute.LocalStageTime, 0);
                    // Casting stages show a fixed localized label instead of their own name.
                    string pName = stage.Stage.Type == SyneLin.StructModel.Libraries.ConstructionStage.StageType.Casting ? Resources.Casting : stage.Stage.Name;
                    lstConstructionStages.Add(new KeyValuePair(pTimeInSeconds, stage) { Name = pName});
                }
                // When the attribute is missing, the previous list is kept, so right after
                // construction the list can still be null.
                ConstructionStages = lstConstructionStages;
                OnPropertyChanged("ConstructionStages");
            }
        }

        #endregion Methods

        #region Nested Types

        public class KeyValuePair
        {
            public KeyValuePair(double key, IDesignMemberConstructionStage value)
            {
                Key = key;
                Value = value;
            }

            public double Key { get; set; }
            public IDesignMemberConstructionStage Value { get; set; }
            public bool Check
            {
                get
                {
                    return Value.Check;
                }
                set
                {
                    // Only a real change writes to the stage and raises Combinations on it, so
                    // repeated writes of the same value cause no notification.
                    if (value != Value.Check)
                    {
                        Value.Check = value;
                        ((CI.DataModel.IPropertyDataChanged)Value.Stage).NotifyPropertyChanged("Combinations");

                    }
                }
            }
            public string Name { get; set; }
        }
        #endregion Nested Types
    }
}
