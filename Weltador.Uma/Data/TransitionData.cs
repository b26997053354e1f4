using System;
using System.Collections.Generic;

namespace Weltador.Uma.Data
{
    /// <summary>
    /// One row changed locally and waiting for the next sync: which row, what was done to it, its
    /// values as they are sent to the server, and the server's message when it refused the change.
    /// </summary>
    public class TransitionData
    {
        public string TableName { get; set; }
        public Type RowType { get; set; }
        public long RowId { get; set; }
        public TransitionOperation Operation { get; set; }
        public IDictionary<string, object> Values { get; set; }
        public string Message { get; set; }

        /// <summary>
        /// Display text of the change: the row type's display name and the row's day.
        /// </summary>
        public string Description { get; set; }
    }
}
