/*
 * Declares four COM-visible enumerations, each tagged with a fixed GUID. Their integer members
 * name options for recalculation, asynchronous thread priority, update resynchronisation and
 * update criteria.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADODB
{
    #pragma warning disable

    [Guid("00000554-0000-0010-8000-00AA006D2EA4"), ComVisible(true)]
    public enum ADCPROP_AUTORECALC_ENUM
    {
        adRecalcUpFront,
        adRecalcAlways
    }

    [Guid("0000054B-0000-0010-8000-00AA006D2EA4"), ComVisible(true)]
    public enum ADCPROP_ASYNCTHREADPRIORITY_ENUM
    {
        /// <summary>
        /// Priorities run upward from 1 (lowest) to 5 (highest), with 3 as normal.
        /// </summary>
        adPriorityLowest = 1,
        adPriorityBelowNormal = 2,
        adPriorityNormal = 3,
        adPriorityAboveNormal = 4,
        adPriorityHighest = 5
    }

    [Guid("00000553-0000-0010-8000-00AA006D2EA4"), ComVisible(true)]
    public enum ADCPROP_UPDATERESYNC_ENUM
    {
        adResyncNone,
        /// <summary>
        /// The resync values are powers of two, so they can be combined bitwise.
        /// </summary>
        adResyncAutoIncrement = 1,
        adResyncConflicts = 2,
        adResyncUpdates = 4,
        adResyncInserts = 8,
        /// <summary>
        /// 15 is 1 | 2 | 4 | 8, so adResyncAll sets every individual resync bit.
        /// </summary>
        adResyncAll = 15
    }

    [Guid("0000054A-0000-0010-8000-00AA006D2EA4"), ComVisible(true)]
    public enum ADCPROP_UPDATECRITERIA_ENUM
    {
        adCriteriaKey,
        adCriteriaAllCols = 1,
        adCriteriaUpdCols = 2,
        adCriteriaTimeStamp = 3
    }

    #pragma warning restore
}
