/*
 * Bundles a ViewControl with the camera and definition flag it was showing and with its place in
 * the layout grid (row and column index and span, plus a view index) into one EventArgs. A handler
 * gets the control and its position together in a single object.
 */
using System;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.CoreType.Entity;

namespace Veltario.NVR.Common.Event
{
    public class ViewControlDShowCrashEventArgs:EventArgs 
    {
        private ViewControl _crashViewControl;
        private int _rowIndex;
        private int _rowSpan;
        private int _columnIndex;
        private int _colnumSpan;
        private int _viewIndex;
        private CameraInfor _camera;
        private bool _isHighDefinition;


        /// <summary>
        /// The camera and the definition flag come before the five ints, which run row index, row
        /// span, column index, column span, view index; because the ints share one type, a
        /// positional call in the wrong order still compiles.
        /// </summary>
        public ViewControlDShowCrashEventArgs(ViewControl crashViewControl,CameraInfor camera,bool isHighDefinition, int rowIndex, int rowSpan, int columnIndex, int colnumSpan, int viewIndex)
        {
            this._crashViewControl = crashViewControl;
            this._camera = camera;
            this._isHighDefinition = isHighDefinition;
            this._rowIndex = rowIndex;
            this._rowSpan = rowSpan;
            this._columnIndex = columnIndex;
            this._colnumSpan = colnumSpan;
            this._viewIndex = viewIndex;
        }

        /// <summary>
        /// Only the two spans have setters, so a handler can adjust them after construction while
        /// every other value stays as given.
        /// </summary>
        public int RowSpan
        {
            get
            {
                return this._rowSpan;
            }
            set
            {
                this._rowSpan = value;
            }
        }

        public int ColnumSpan
        {
            get
            {
                return this._colnumSpan;
            }
            set
            {
                this._colnumSpan = value;
            }
        }

        public ViewControl CrashViewControl
        {
            get
            {
                return this._crashViewControl;
            }
        }

        public CameraInfor Camera
        {
            get
            {
                return this._camera;
            }
        }

        public bool IsHighDefinition
        {
            get
            {
                return this._isHighDefinition;
            }
        }

        public int RowIndex
        {
            get
            {
                return this._rowIndex;
            }
        }

        public int ColumnIndex
        {
            get
            {
                return this._columnIndex;
            }
        }

        public int ViewIndex
        {
            get
            {
                return this._viewIndex;
            }
        }
    }
}
