/*
 * Gives the partial exception class a constructor that restores it from serialized data.
 */
using System.Runtime.Serialization;

namespace Lantenix.Common.Projections.RavenDb
{
    public partial class ProjectionNotFoundException<T, TId>
    {
        /// <summary>
        /// Reads nothing itself; the base constructor restores all state from info.
        /// </summary>
        protected ProjectionNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
