/*
 * Holds integer IDs of selected nodes and beams in two lists that start empty and can be read,
 * changed or replaced.
 */
using System.Collections.Generic;

namespace EvlaNex {
  class SelectionStaadPro {

    private List<int> selNodes;
    private List<int> selBeams;

    internal SelectionStaadPro() {
      selNodes = new List<int>();
      selBeams = new List<int>();
    }

    internal List<int> SelNodes {
      get {
        return selNodes;
      }

      set {
        // Stores the given list itself, not a copy, and accepts null.
        selNodes = value;
      }
    }

    internal List<int> SelBeams {
      get {
        return selBeams;
      }

      set {
        selBeams = value;
      }
    }
  }
}
