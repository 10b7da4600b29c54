using System;
using Lantenix.Common.DomainDriven;
using Newtonsoft.Json;
using Lantenix.Common.RavenDb;


namespace Lantenix.Common.Projections.RavenDb
{
    /// <summary>
    /// Database wrapper around a projection, stored under the id "{type full name}/{guid}".
    /// </summary>
    public class QueryModel<T>: ICanSetETag<QueryModel<T>>
    {
        public T Cargo { get; }
        [JsonIgnore]
        public ETag ETag { get; }
        public string Id { get; }

        private readonly Guid _id;

        public Guid GetModelId()
        {
            return _id;
        }

        public QueryModel(Guid id, T cargo, ETag eTag)
        {
            _id = id;
            // Must match the id format the repository uses in Load and Delete.
            Id = $"{typeof(T)}/{id}";
            Cargo = cargo;
            ETag = eTag;
        }

        public QueryModel<T> WithETag(ETag eTag)
        {
            return new QueryModel<T>(_id, Cargo, eTag);
        }

        public override string ToString()
        {
            // Serializes the whole wrapper, Cargo included, which can make large log output.
            return $"{typeof(T)}:{Id}@{ETag}\n{JsonConvert.SerializeObject(this, Formatting.Indented)}";
        }
    }
}
