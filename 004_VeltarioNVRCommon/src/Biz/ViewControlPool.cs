/*
 * Keeps three separate sets of ViewControl objects, for live view, for playback and for general
 * use, and hands them out by flipping each control's IsUsed flag. The live-view and playback sets
 * are filled once in the constructor and never grow. A request that finds too few free controls
 * there just gets a shorter list. The general set grows one control at a time on demand, up to a
 * fixed cap, after which it throws. UninitializePool tears down every control in all three sets
 * through the factory.
 */
using System;
using System.Collections.Generic;
using Veltario.NVR.CoreType.Exceptions;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.Common.Biz
{
    /// <summary>
    /// The IsUsed flag on each control is the only ownership marker; this class sets it to true but
    /// never back to false.
    /// </summary>
    public class ViewControlPool
    {
        /// <summary>
        /// Cap applies only to the general pool; e.g. a pool of 72 asked to grow by 1 gives 73 &gt;
        /// 72 and throws.
        /// </summary>
        private const int MAXIMUM_POOL_SIZE = 72;

        public List<ViewControl> Pool
        {
            get { return _pool; }
        }

        public List<ViewControl> PlaybackPool
        {
            get { return _playbackPool; }
        }

        /// <summary>
        /// General pool, seeded with causeCount controls and the only list that
        /// AutoExpansionPoolSize enlarges.
        /// </summary>
        private List<ViewControl> _pool = new List<ViewControl>();
        private List<ViewControl> _liveviewPool = new List<ViewControl>();
        private List<ViewControl> _playbackPool = new List<ViewControl>();

        /// <summary>
        /// Each count may be zero, leaving that list empty; no count is checked against
        /// MAXIMUM_POOL_SIZE here.
        /// </summary>
        public ViewControlPool(int liveviewCount,int playbackCount, int causeCount)
        {
            for (int i = 0; i < liveviewCount; i++)
            {
                ViewControl vct = ViewControlFactory.CreateViewControlObject();
                _liveviewPool.Add(vct);
            }
            for (int i = 0; i < playbackCount; i++)
            {
                ViewControl vct = ViewControlFactory.CreateViewControlObject();
                _playbackPool.Add(vct);
            }
            for(int i = 0; i < causeCount; i++)
            {
                ViewControl vct = ViewControlFactory.CreateViewControlObject();
                _pool.Add(vct);
            }
        }

        public List<ViewControl> LiveviewPool
        {
            get { return _liveviewPool; }
        }

        /// <summary>
        /// Swaps a broken live-view control for a fresh one, keeping the live-view pool size the
        /// same when vct was in it; if vct was not in the list, Remove does nothing and the pool
        /// still gains a control.
        /// </summary>
        public ViewControl ReplaceDShowCrash(ViewControl vct)
        {
            Outputer.WriteLog("[DEV.ALPHA]@DShowCrash--pool", "Replace Control IN IN IN");
            _liveviewPool.Remove(vct);
            Outputer.WriteLog("[DEV.ALPHA]@DShowCrash--pool", "Replace Control start UninitializeLiveView");
            // Live view is torn down before Close and Dispose so the control is released in the
            // same order as it was set up.
            vct.UninitializeLiveView(false);
            Outputer.WriteLog("[DEV.ALPHA]@DShowCrash--pool", "Replace Control start close");
            // ClosedForLiveview guards against closing a control twice.
            if (!vct.ClosedForLiveview)
            {
                vct.Close();
                vct.ClosedForLiveview = true;
            }
            Outputer.WriteLog("[DEV.ALPHA]@DShowCrash--pool", "Replace Control start Dispose");
            vct.Dispose();
            
            Outputer.WriteLog("[DEV.ALPHA]@DShowCrash--pool", "Replace Control start Create New Control");
            // The new control is appended at the end, so its position differs from the one it
            // replaced.
            ViewControl vctNew = ViewControlFactory.CreateViewControlObject();
            Outputer.WriteLog("[DEV.ALPHA]@DShowCrash--pool", "Replace Control start Add pool");
            _liveviewPool.Add(vctNew);
            Outputer.WriteLog("[DEV.ALPHA]@DShowCrash--pool", "Replace Control out out out");
            return vctNew;
        }

        /// <summary>
        /// Takes free controls in list order, marks them used and tags them with playType; returns
        /// fewer than vctCount, possibly none, when the playback pool runs short.
        /// </summary>
        public List<ViewControl> GetViewControlListForPlayback(int vctCount, PlayType playType)
        {
            List<ViewControl> vctLst = new List<ViewControl>();
            foreach (ViewControl vct in _playbackPool)
            {
                if (vctLst.Count < vctCount)
                {
                    if (!vct.IsUsed)
                    {
                        // Reset and clearing child controls wipe what a previous user left before
                        // the control is handed out again.
                        vct.Reset();
                        vct.Controls.Clear();
                        vct.PlayType = playType;
                        vct.IsUsed = true;

                        vctLst.Add(vct);
                    }
                }
                else
                {
                    break;
                }
            }
            return vctLst;
        }
        /// <summary>
        /// Same selection as the playback version but over the live-view pool; e.g. a pool of 16
        /// with 10 in use and vctCount 9 returns 6.
        /// </summary>
        public List<ViewControl> GetViewControlListForLiveview(int vctCount, PlayType playType)
        {
            List<ViewControl> vctLst = new List<ViewControl>();
            foreach (ViewControl vct in _liveviewPool)
            {
                if (vctLst.Count < vctCount)
                {
                    if (!vct.IsUsed)
                    {
                        vct.Reset();
                        vct.Controls.Clear();
                        vct.PlayType = playType;
                        vct.IsUsed = true;

                        vctLst.Add(vct);
                    }
                }
                else
                {
                    break;
                }
            }
            return vctLst;
        }

        /// <summary>
        /// Counts only the general pool; e.g. 4 controls with 3 used gives 1.
        /// </summary>
        public int getUnusedViewCount()
        {
            int count = 0;
            foreach (ViewControl vct in _pool)
            {
                if (!vct.IsUsed)
                {
                    count += 1;
                }
            }
            return count;
        }
        public int getUnusedViewCountForLiveview()
        {
            int count = 0;
            foreach (ViewControl vct in _liveviewPool)
            {
                if (!vct.IsUsed)
                {
                    count += 1;
                }
            }
            return count;
        }

        public int getUsedViewCount()
        {
            int count = 0;
            foreach (ViewControl vct in _pool)
            {
                if (vct.IsUsed)
                {
                    count += 1;
                }
            }
            return count;
        }
        public int getUsedViewCountForLiveview()
        {
            int count = 0;
            foreach (ViewControl vct in _liveviewPool)
            {
                if (vct.IsUsed)
                {
                    count += 1;
                }
            }
            return count;
        }
        /// <summary>
        /// Returns the first free control in the general pool and grows the pool when none is free,
        /// so it either returns a control or throws.
        /// </summary>
        public ViewControl GetViewControl()
        {
            ViewControl vct = null;
            // Each pass rescans after growing by one; the newly added control is free, so the next
            // pass takes it.
            while (vct == null)
            {
                foreach (ViewControl vctIter in _pool)
                {
                    if (!vctIter.IsUsed)
                    {
                        vctIter.IsUsed = true;
                        vctIter.Controls.Clear();
                        vct = vctIter;
                        break;
                    }
                }
                if (vct == null)
                {
                    AutoExpansionPoolSize(1, _pool);
                }
            }
            return vct;
        }

        /// <summary>
        /// The lists still hold the destroyed controls afterwards, so the pool is not meant to be
        /// used after this.
        /// </summary>
        public void UninitializePool()
        {
            foreach (ViewControl vct in _pool)
            {
                ViewControl vctIter = vct;
                ViewControlFactory.DestroyViewControlObject(vctIter);
            }
            foreach (ViewControl vct in _liveviewPool)
            {
                ViewControl vctIter = vct;
                ViewControlFactory.DestroyViewControlObject(vctIter);
            }
            foreach (ViewControl vct in _playbackPool)
            {
                ViewControl vctIter = vct;
                ViewControlFactory.DestroyViewControlObject(vctIter);
            }
        }
        /// <summary>
        /// Checks the cap before adding anything, so a failed expansion leaves the list unchanged.
        /// </summary>
        private void AutoExpansionPoolSize(int expansionCount, List<ViewControl> pools)
        {
            if ((expansionCount + pools.Count) > MAXIMUM_POOL_SIZE)
            {
                throw new OutOfViewControlPoolException();
            }

            for (int i = 0; i < expansionCount; i++)
            {
                ViewControl vct = ViewControlFactory.CreateViewControlObject();
                pools.Add(vct);
            }
        }
    }
}
