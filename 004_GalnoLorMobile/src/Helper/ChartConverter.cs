/*
 * Wraps a caller-supplied List<T> in a WorkerBase subclass, storing the list reference as given.
 */
using System.Collections.Generic;

namespace GalnoLor.Mobile.Helper
{
    public class ChartConverter<T>:WorkerBase
    {
        public List<T> Data { get; set; }


        public ChartConverter(List<T> Data)
        {
            this.Data = Data;
        }
    }
}
