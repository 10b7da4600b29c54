/*
 * Query models: ordering by id for stable paging, and wrapping and unwrapping values.
 */
using Lantenix.Common.DomainDriven;
using Lantenix.Common.RavenDb;

namespace Lantenix.Common.Projections.RavenDb.Tests;

/// <summary>
/// Checks that the id-ordering decorator keeps the inner filter's result and sorts it
/// alphanumerically, and that projections convert to query models and back with their id and ETag.
/// </summary>
public class QueryModelTests
{
    [Fact]
    public void The_decorator_orders_the_inner_filters_result_by_id_alphanumerically()
    {
        var nine = new Note(Guid.Parse("00000000-0000-0000-0000-a9bbbbbbbbbb"), "").ToQueryModel();
        // After the shared prefix these ids differ in the digit runs 9 and 10. Ordinal order would
        // put a10 first; alphanumeric order puts a9 first.
        var ten = new Note(Guid.Parse("00000000-0000-0000-0000-a10bbbbbbbbb"), "").ToQueryModel();
        var filtered = new Note(Guid.Parse("00000000-0000-0000-0000-a1bbbbbbbbbb"), "").ToQueryModel();
        // The a1 note would sort first, so its absence from the result shows the inner filter ran.
        var decorator = new OrderQueryModelByIdDecorator<Note>(new PredicateFilter<QueryModel<Note>>(model => model != filtered));

        var ordered = decorator.Map(new[] { ten, filtered, nine }.AsQueryable());

        Assert.Equal([nine, ten], ordered);
    }

    [Fact]
    public void Values_round_trip_through_query_models()
    {
        var note = new Note(Guid.NewGuid(), "hello", new("A:1"));

        var model = note.FromProjection();

        Assert.Equal($"{typeof(Note)}/{note.Id}", model.Id);
        Assert.Equal(note.Id, model.GetModelId());
        Assert.StartsWith($"{typeof(Note)}:{model.Id}@A:1", model.ToString());
        Assert.Equal(new ETag("A:1"), model.ToProjection().ETag);
        Assert.Equal(new ETag("A:2"), model.WithETag(new("A:2")).ToProjection().ETag);
        Assert.Equal(ETag.Empty, note.ToQueryModel().ETag);
        Assert.Same(note, note.ToQueryModel().FromQueryModel());
    }
}
