/*
 * Pairs an IReinforcedSection with a start and end position and a flag saying whether those
 * positions are relative. GetStart, GetEnd and IsPosRelative simply return the matching
 * properties. The positions are not checked against each other, so a start past the end is kept as
 * set.
 */
using GALVENO.Services.Concrete.ReinforcedSection;

namespace AnalysisModelCreator
{
    public class ReinfSetionBox
    {
        public ReinfSetionBox()
        {

        }

        public IReinforcedSection ReinforcedSection
        {
            get { return (this.reinforcedSection_); }
            set { this.reinforcedSection_ = value; }
        }

        /// <summary>
        /// Defaults to false until set, so a fresh instance reads its positions as absolute.
        /// </summary>
        public bool Relative
        {
            get { return (this.relative_); }
            set { this.relative_ = value; }
        }

        public double StartPosition
        {
            get { return (this.startPosition_); }
            set { this.startPosition_ = value; }
        }

        public double EndPosition
        {
            get { return (this.endPosition_); }
            set { this.endPosition_ = value; }
        }

        private bool relative_;

        private double startPosition_;

        private double endPosition_;

        private IReinforcedSection reinforcedSection_;
    
        /// <summary>The start of the section's range (relative or absolute, as Relative says).</summary>
        public double GetStart()
        {
            return StartPosition;
        }

        /// <summary>The end of the section's range (relative or absolute, as Relative says).</summary>
        public double GetEnd()
        {
            return EndPosition;
        }

        /// <summary>
        /// Returns the same value as the Relative property.
        /// </summary>
        public bool IsPosRelative()
        {
            return Relative;
        }
    }
}
