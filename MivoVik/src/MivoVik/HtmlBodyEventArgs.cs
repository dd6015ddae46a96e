/*
 * Event data naming which of two actions, save or close, is being signalled; the kind is set once
 * in the constructor and then only read.
 */
using System;

namespace MivoVik
{
    public class HtmlBodyEventArgs : EventArgs
    {
          #region Data Members
        public enum EventType { save , close };
          private EventType eventType;
          #endregion
          public EventType Type
          {
              get
              {
                  return eventType;
              }
          }
        
          public HtmlBodyEventArgs(EventType t)
          {
              eventType = t;
          }
 
 
    }
}
