/*
 * Samples a Windows performance counter through the PDH native API and reports 100 minus its
 * reading as a 0–100 integer. Init must run first: it opens a query, adds the counter named by the
 * path string and takes a first sample. GetValue then samples again on each call. The query handle
 * in _queryData is the shared state: Close releases and zeroes it, and GetValue then returns null
 * until Init succeeds again.
 */
using System;
using System.Runtime.InteropServices;
using Veltario.NVR.CommonLibrary.Utility;

namespace Veltario.NVR.CommonLibrary.Biz
{
    public class DiskActiveTime
    {
        /// <summary>
        /// Native query handle wrapper; a zero query field means no open query, which GetValue and
        /// Close test before any PDH call.
        /// </summary>
        private Query _queryData;
        /// <summary>
        /// Counter handle added to the query; only usable while _queryData is open, and Close does
        /// not reset it.
        /// </summary>
        private Counter _counter;
        /// <summary>
        /// Each PDH import returns a status code; the callers treat 0 as success and anything else
        /// as failure.
        /// </summary>
        [DllImport("pdh.dll")]
        private static extern int PdhOpenQuery(IntPtr szDataSource, IntPtr dwUserData, out Query query);
        [DllImport("pdh.dll")]
        private static extern int PdhAddCounter(Query query, string szFullCounterPath, int dwUserData, out Counter phCounter);
        [DllImport("pdh.dll")]
        private static extern int PdhCollectQueryData(Query query);
        [DllImport("pdh.dll")]
        private static extern int PdhGetFormattedCounterValue(Counter phCounter, int format, ref int counterType, out DisplayValue displayValue);
        [DllImport("pdh.dll")]
        private static extern int PdhCloseQuery(Query query);

        /// <summary>
        /// Returns true only when opening the query, adding the counter at typeStr and the first
        /// collection all return 0. A nonzero step closes the query and returns false, and an
        /// exception is logged and also yields false.
        /// </summary>
        public bool Init(string typeStr)
        {
            try
            {
                Query query = new Query();
                Outputer.WriteLine("[Alex.Doe@DiskActiveTime@Init]", "PdhOpenQuery Start");
                int ret = DiskActiveTime.PdhOpenQuery(IntPtr.Zero, IntPtr.Zero, out query);
                Outputer.WriteLine("[Alex.Doe@DiskActiveTime@Init]", "PdhOpenQuery Ret {0}", ret);
                if (ret == 0)
                {
                    _queryData = query;
                    Counter counter = new Counter();
                    Outputer.WriteLine("[Alex.Doe@DiskActiveTime@Init]", "PdhAddCounter Start");
                    ret = DiskActiveTime.PdhAddCounter(query, typeStr, 0, out counter);
                    Outputer.WriteLine("[Alex.Doe@DiskActiveTime@Init]", "PdhAddCounter Ret {0}", ret);
                    if (ret == 0)
                    {
                        _counter = counter;
                        Outputer.WriteLine("[Alex.Doe@DiskActiveTime@Init]", "PdhCollectQueryData Start");
                        // This first collection is a baseline sample, so rate-based counters,
                        // which need two samples to format, can give a value on the first
                        // GetValue.
                        ret = DiskActiveTime.PdhCollectQueryData(query);
                        Outputer.WriteLine("[Alex.Doe@DiskActiveTime@Init]", "PdhCollectQueryData Ret {0}", ret);
                        if (ret == 0)
                        {
                            return true;
                        }
                        else
                        {
                            this.Close();
                            return false;
                        }
                    }
                    else
                    {
                        this.Close();
                        return false;
                    }
                }
                else
                {
                    this.Close();
                    return false;
                }
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Alex.Doe@DiskActiveTime@Init]", e);
            }
            return false;
        }
        /// <summary>
        /// Collects a fresh sample and returns it as a boxed int, or null when the query is closed,
        /// a PDH call fails or an exception is thrown. A failing PDH call also closes the query, so
        /// later calls keep returning null until Init runs again.
        /// </summary>
        public object GetValue()
        {
            try
            {
                if (_queryData.query != IntPtr.Zero)
                {
                    int ret = DiskActiveTime.PdhCollectQueryData(_queryData);
                    if (ret == 0)
                    {
                        DisplayValue value = new DisplayValue();
                        int counterType = 0;
                        ret = DiskActiveTime.PdhGetFormattedCounterValue(_counter, 0x0200, ref counterType, out value);
                        if (ret == 0)
                        {
                            double n1 = value.floatValue;
                            // Clamping first keeps the complement from going negative: a reading
                            // of 130 becomes 100 and the result 0.
                            if (n1 > 100) n1 = 100;
                            n1 = 100 - n1;
                            // For example 37.6 gives 100 − 37.6 = 62.4, rounded to 62; Math.Round
                            // rounds halves to even by default, so 62.5 gives 62.
                            n1 = Math.Round(n1, 0);
                            return (int)n1;
                        }
                        else
                        {
                            this.Close();
                        }
                    }
                    else
                    {
                        this.Close();
                    }
                }
                else
                {
                    this.Close();
                }
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Alex.Doe@DiskActiveTime@GetValue]", e);
            }
            return null;
        }
        /// <summary>
        /// Closes the query only when its handle is nonzero, so calls after the first do nothing;
        /// resetting _queryData to a default Query marks it closed for GetValue.
        /// </summary>
        public void Close()
        {
            try
            {
                if (_queryData.query != IntPtr.Zero)
                {
                    Outputer.WriteLine("[Alex.Doe@DiskActiveTime@Close]", "PdhCloseQuery Start");
                    int ret = DiskActiveTime.PdhCloseQuery(_queryData);
                    Outputer.WriteLine("[Alex.Doe@DiskActiveTime@Close]", "PdhCloseQuery Ret {0}", ret);
                    _queryData = new Query();
                }
            }
            catch (Exception e)
            {
                Outputer.WriteLog("[Alex.Doe@DiskActiveTime@Close]", e);
            }
        }
    }
}
