/*
 * Document wrapper that stores a value as Cargo under the id "TypeName/Guid" and keeps the raw
 * Guid for GetModelId. ETag carries JsonIgnore, so it is not serialised. Its value comes from the
 * session's change vector through WithETag, which copies the wrapper.
 */
using Newtonsoft.Json;
using Lantenix.Common.DomainDriven;
using Lantenix.Common.RavenDb;

namespace Lantenix.Common.Projections.RavenDb;

public class QueryModel<T> : ICanSetETag<QueryModel<T>>
{
    private readonly Guid _id;

    public QueryModel(Guid id, T cargo, ETag eTag)
    {
        _id = id;
        Id = $"{typeof(T)}/{id}";
        Cargo = cargo;
        ETag = eTag;
    }

    public T Cargo { get; }

    [JsonIgnore]
    public ETag ETag { get; }

    public string Id { get; }

    public Guid GetModelId() => _id;

    public QueryModel<T> WithETag(ETag eTag) => new(_id, Cargo, eTag);

    public override string ToString() => $"{typeof(T)}:{Id}@{ETag}\n{JsonConvert.SerializeObject(this, Formatting.Indented)}";
}
