using Lantenix.Common.DomainDriven;
using Lantenix.Common.ExtensionMethods;
using System;
using System.Runtime.Serialization;

namespace Lantenix.Common.Projections.RavenDb
{
    public class ProjectionNotFoundException<T, TId> : Exception 
        where T : IProjection<T, TId>
    {
        /// <summary>
        /// A null id leaves the message blank after "with id".
        /// </summary>
        public ProjectionNotFoundException(TId id) : base($"{typeof(T).GetFriendlyName()} with id {id} could not be found")
        {
        }

        /// <summary>
        /// Needed to rebuild the exception from serialized data.
        /// </summary>
        protected ProjectionNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
