/*
 * A WPF flow-document Block with no content of its own, carrying only a model property name, a
 * presenter kind and a picture width and height.
 */
using GALVENO.UI.Presentation2D.CrossSection;
using System;

namespace GALVENO.UI.Services.Protocol.Concrete {
    public class SectionModelPictureBlock : System.Windows.Documents.Block {
        public String ModelTypePropertyName {
            get; set;
        }
        public ReinfSectScene2DPresenters PresenterType {
            get; set;
        }
        public Double PictureWidth {
            get; set;
        }
        public Double PictureHeight {
            get; set;
        }
        public SectionModelPictureBlock() {
        }
    }
}
