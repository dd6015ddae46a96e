using System;

namespace PbView.PbViewer {
  partial class Thumbnails {
    /// <summary>
    /// Represents selection change event arguments, passed to the
    /// selection change event handlers
    ///  and containing information about the index being changed.
    /// </summary>
    public class SelectedIndexChangedEventArgs : EventArgs {

      /// <summary>
      /// Index of the page before change.
      /// </summary>
      private int oldIndex = -1;

      /// <summary>
      /// Index of the page afer change.
      /// </summary>
      private int newIndex;

      /// <summary>
      /// Access point to the index of the page before change.
      /// </summary>
      public int OldIndex {
        get { return oldIndex; }
      }

      /// <summary>
      /// Access point to the index of the page after change.
      /// </summary>
      public int NewIndex {
        get { return newIndex; }
      }

      /// <summary>
      /// Constructs a SelectedIndexChangedEventArgs object.
      /// </summary>
      /// <param name="oldIndex">Index of the page before change.</param>
      /// <param name="newIndex">Index of the page after change.</param>
      public SelectedIndexChangedEventArgs (int oldIndex, int newIndex) {
        // OldIndex is -1 when nothing was selected, and NewIndex is -1 when the thumbnails were
        // cleared, so handlers must check for it before using either as a page index.
        this.oldIndex = oldIndex;
        this.newIndex = newIndex;
      }
    }
  }
}
