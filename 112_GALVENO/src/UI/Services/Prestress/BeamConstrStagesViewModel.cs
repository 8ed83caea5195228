/*
 * Presents a design beam's construction stages for binding, each paired with a time measured from
 * the beam's local stage time, and lets that local time be edited under a cap. Update reads the
 * stages from the owning DesignBeamViewModel, sorts them by stage time and rebuilds
 * ConstructionStages. The LocalStageTime setter reads that list to compute its cap, so Update must
 * run first, which the constructor does. Each KeyValuePair writes its Check flag straight through
 * to the underlying stage.
 */
using CI.Common;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.UI.Services.Prestress.Properties;
using SyneLin.StructModel.Libraries;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.UI.Services.Prestress
{
    [Obsolete]
    class BeamConstrStagesViewModel : NotifyPropertyChangedImpl
    {
        DesignBeamViewModel viewModel;

        public BeamConstrStagesViewModel(DesignBeamViewModel designBeam)
        {
            this.viewModel = designBeam;
            Update();
        }

        public double LocalStageTime
        {
            get { return viewModel.DesignBeam.LocalStageTime; }
            // With two or more stages, the new value is capped at the gap between the two earliest
            // stage times minus 259200. For example, times 0 and 1,000,000 give a cap of 740,800,
            // so 800,000 is stored as 740,800. Smaller values, including negative ones, are stored
            // unchanged, and with fewer than two stages no cap applies.
            set
            {
                if (value != LocalStageTime)
                {
                    var ordered = ConstructionStages.OrderBy(i => i.Value.StageNew.Time).ToArray();
                    if (ordered.Length > 1)
                    {
                        var max = ordered[1].Value.StageNew.Time - ordered[0].Value.StageNew.Time - 259200.0d;
                        if (value > max)
                        {
                            viewModel.DesignBeam.LocalStageTime = max;
                        }
                        else
                        {
                            viewModel.DesignBeam.LocalStageTime = value;
                        }
                    }
                    else
                    {
                        viewModel.DesignBeam.LocalStageTime = value;
                    }

                    OnPropertyChanged("LocalStageTime");
                }
            }
        }

        public List<KeyValuePair> ConstructionStages { get; private set; }

        internal void Update()
        {
            var beam = viewModel.DesignBeam;
            var constructionStages = new List<KeyValuePair>(beam.ConstructionStages.Count);
            var ordered = beam.ConstructionStages.OrderBy(st => st.StageNew.Time);
            foreach (var constructionStage in ordered)
            {
                // Stages earlier than the local time get 0 rather than a negative key: with local
                // time 200, a stage at 100 gives 0 and a stage at 500 gives 300.
                var time = Math.Max(constructionStage.StageNew.Time - beam.LocalStageTime, 0.0d);
                var name = constructionStage.StageNew.Type == ConstructionStage.StageType.Casting ? Resources.Casting : constructionStage.StageNew.Name;
                constructionStages.Add(new KeyValuePair(time, constructionStage)
                {
                    Name = name
                });
            }

            ConstructionStages = constructionStages;
            OnPropertyChanged("ConstructionStages");
        }

        public class KeyValuePair
        {
            public KeyValuePair(double key, IBeamConstructionStage value)
            {
                Key = key;
                Value = value;
            }

            public double Key { get; set; }

            public IBeamConstructionStage Value { get; set; }

            public bool Check
            {
                get { return Value.Check; }
                set
                {
                    if (value != Value.Check)
                    {
                        // After the flag changes, the stage raises a "Combinations" change so that
                        // anything bound to its combinations refreshes.
                        Value.Check = value;
                        (Value.StageNew as CI.DataModel.IPropertyDataChanged).NotifyPropertyChanged("Combinations");
                    }
                }
            }

            public string Name { get; set; }
        }
    }
}
