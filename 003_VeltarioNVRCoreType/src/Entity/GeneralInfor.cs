/*
 * Groups the local and external network options and an initial size, plus three flags saying which
 * of them differ from another instance. Equals compares against that instance, sets the three
 * flags on this object, and returns true when anything differs. A screen can then read the flags
 * to see which part changed.
 */
using System;

namespace Veltario.NVR.CoreType.Entity
{
    public class GeneralInfor
    {
        private bool localIsChange = false;
        private bool exterIsChange = false;
        private bool sizeIsChange = false;
        /// <summary>
        /// Both options are created up front, so Equals can call into them without a null check
        /// unless a setter clears them.
        /// </summary>
        private NetworkInfor localOption = new NetworkInfor();
        private NetworkInfor exterOption = new NetworkInfor();
        private int initiaLizeSize = 0;
        public bool LocalIsChange
        {
            get
            {
                return localIsChange;
            }
            set
            {
                localIsChange = value;
            }
        }
        public bool ExterIsChange
        {
            get
            {
                return exterIsChange;
            }
            set
            {
                exterIsChange = value;
            }
        }
        public bool SizeIsChange
        {
            get
            {
                return sizeIsChange;
            }
            set
            {
                sizeIsChange = value;
            }
        }
        public NetworkInfor LocalOption
        {
            get
            {
                return localOption;
            }
            set
            {
                localOption = value;
            }
        }
        public NetworkInfor ExterOption
        {
            get
            {
                return exterOption;
            }
            set
            {
                exterOption = value;
            }
        }
        public int InitiaLizeSize
        {
            get
            {
                return initiaLizeSize;
            }
            set
            {
                initiaLizeSize = value;
            }
        }

        /// <summary>
        /// The argument is cast without a type check. A non-GeneralInfor argument throws
        /// InvalidCastException, and null throws NullReferenceException on the first field access.
        /// Example: with equal local and external options but sizes 0 and 2, only SizeIsChange is
        /// set and the result is true.
        /// </summary>
        public override bool Equals(object obj)
        {
            GeneralInfor info = (GeneralInfor)obj;
            bool result;

            if (!this.localOption.Equals(info.localOption))
            {
                this.localIsChange = true;
            }
            else
            {
                this.localIsChange = false;
            }
            if (!this.exterOption.Equals(info.exterOption))
            {
                this.exterIsChange = true;
            }
            else
            {
                this.exterIsChange = false;
            }
            if (this.initiaLizeSize != info.initiaLizeSize)
            {
                this.sizeIsChange = true;
            }
            else
            {
                this.sizeIsChange = false;
            }
            result = (this.localIsChange || this.exterIsChange || this.sizeIsChange);
            return result;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
