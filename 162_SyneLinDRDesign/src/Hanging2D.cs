namespace SyneLin.DRDesign {    
    using System;
    

    /// <summary>
    /// Implements the hangers in the middle of the cable systems
    /// </summary>
    [Obsolete]
    public class Hanging2D : Bar2D {        
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Hanging2D" /> class without parameters
        /// </summary>
        public Hanging2D() {
        }
    }
}
