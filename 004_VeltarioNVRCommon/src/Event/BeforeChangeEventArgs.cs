/*
 * Only the cancel flag is set by the constructor; IsHour, IsIncrease and PageIndex keep their
 * defaults (false, false, 0) until assigned.
 */
namespace Veltario.NVR.Common.Event
{
   public class BeforeChangeEventArgs
   {
      private bool _cancel = false;

      private bool isHour = false;

      private bool isIncrease = false;

      private int pageIndex = 0;

      public BeforeChangeEventArgs(bool cancel)
      {
         _cancel = cancel;
      }

      /// <summary>
      /// Settable both ways, so a later listener sharing this instance can undo an earlier
      /// listener's cancellation.
      /// </summary>
      public bool Cancel
      {
         get { return _cancel; }
         set { _cancel = value; }
      }

      public bool IsHour
      {
         get
         {
            return isHour;
         }
         set
         {
            isHour = value;
         }
      }

      public bool IsIncrease
      {
         get { return isIncrease; }
         set { isIncrease = value; }
      }

      /// <summary>
      /// Any integer is accepted; no range check is made.
      /// </summary>
      public int PageIndex
      {
         get { return pageIndex; }
         set { pageIndex = value; }
      }
   }
}
