/*
 * The repository's jobs on the stand-in store: store, load, look up, refuse a stale write, delete,
 * read all, query, store with options, and sessions on the database a provider names.
 */
using Lantenix.Common.DomainDriven;
using Lantenix.Common.Logging;
using Lantenix.Common.RavenDb;
using Raven.Client.Documents;

namespace Lantenix.Common.Projections.RavenDb.Tests;

/// <summary>
/// Exercises NoteRepository against an in-memory DocumentStore. xUnit makes a new instance per
/// test, so each test starts with an empty store. Tests read results back either through the
/// repository or directly through a session, and errors the repository logs land in the recording
/// target.
/// </summary>
public class RepositoryTests
{
    private readonly DocumentStore _store = new();
    /// <summary>
    /// Every repository built through Repository logs here, _repository included.
    /// </summary>
    private readonly RecordingTarget _logged = new();
    private readonly NoteRepository _repository;

    /// <summary>
    /// The shared repository works on the Notes database; tests that need other options or
    /// databases build their own through Repository.
    /// </summary>
    public RepositoryTests() => _repository = Repository(new RavenSessionProvider(_store, "Notes"));

    [Fact]
    public async Task Add_stores_the_projection_under_its_type_name_and_id()
    {
        var note = new Note(Guid.NewGuid(), "hello");

        await _repository.Add(note);

        using var session = _store.OpenAsyncSession("Notes");
        // The document id is Note's full type name, a slash and the guid. The session returns the
        // QueryModel wrapper, whose Cargo is the note.
        var stored = await session.LoadAsync<QueryModel<Note>>($"Lantenix.Common.Projections.RavenDb.Tests.Note/{note.Id}");
        Assert.Equal("hello", stored!.Cargo.Text);
    }

    [Fact]
    public async Task Get_returns_the_projection_with_its_change_vector_as_etag()
    {
        var note = new Note(Guid.NewGuid(), "hello");
        await _repository.Add(note);

        var loaded = await _repository.Get(note.Id);

        using var session = _store.OpenAsyncSession("Notes");
        var stored = await session.LoadAsync<QueryModel<Note>>($"{typeof(Note)}/{note.Id}");
        Assert.Equal("hello", loaded.Text);
        // The ETag must equal the change vector the store gave that document, read here from a
        // second session that tracks it.
        Assert.Equal(session.Advanced.GetChangeVectorFor(stored!), loaded.ETag.ChangeVector);
    }

    [Fact]
    public async Task Get_of_a_missing_id_logs_an_error_and_throws()
    {
        var id = Guid.NewGuid();

        var thrown = await Assert.ThrowsAsync<ProjectionNotFoundException<Note, Guid>>(() => _repository.Get(id));

        Assert.Equal($"Note with id {id} could not be found", thrown.Message);
        // Exactly one error entry is expected, naming the id, with Get as its caller member name.
        var error = Assert.Single(_logged.Entries, entry => entry.LogLevel == LogLevel.Error);
        Assert.Contains(id.ToString(), error.Message);
        Assert.Equal("Get", error.Caller.MemberName);
    }

    [Fact]
    public async Task Find_gives_the_projection_with_its_etag_or_null()
    {
        var note = new Note(Guid.NewGuid(), "hello");
        await _repository.Add(note);

        var found = await _repository.Find(note.Id);

        // For an unchanged document, Find and Get give the same ETag, and it is not Empty.
        Assert.Equal((await _repository.Get(note.Id)).ETag, found!.ETag);
        Assert.NotEqual(ETag.Empty, found.ETag);
        Assert.Null(await _repository.Find(Guid.NewGuid()));
    }

    [Fact]
    public async Task Update_with_a_stale_etag_throws_with_both_change_vectors()
    {
        var note = new Note(Guid.NewGuid(), "first");
        await _repository.Add(note);
        var loaded = await _repository.Get(note.Id);
        // This update carries the ETag just read, so it succeeds, and the document's change vector
        // moves on, leaving loaded.ETag stale.
        await _repository.Update(new Note(note.Id, "second", loaded.ETag));

        // Reusing the old ETag now fails. The stored text stays "second", and the exception holds
        // the stale vector as expected and the current one as actual.
        var stale = await Assert.ThrowsAsync<ETagMismatchException>(() => _repository.Update(new Note(note.Id, "third", loaded.ETag)));

        var current = await _repository.Get(note.Id);
        Assert.Equal("second", current.Text);
        Assert.Equal(loaded.ETag.ChangeVector, stale.ExpectedChangeVector);
        Assert.Equal(current.ETag.ChangeVector, stale.ActualChangeVector);
    }

    [Fact]
    public async Task Remove_deletes_the_projection()
    {
        var note = new Note(Guid.NewGuid(), "hello");
        await _repository.Add(note);

        await _repository.Remove(note.Id);

        Assert.Null(await _repository.Find(note.Id));
    }

    [Fact]
    public async Task All_reads_every_projection_across_pages_with_its_etag()
    {
        // Ids are kept in a set, so the check ignores the order All returns.
        var ids = Enumerable.Range(0, 130).Select(_ => Guid.NewGuid()).ToHashSet();
        foreach (var id in ids) await _repository.Add(new Note(id, "hello"));

        var all = await _repository.All();

        Assert.Equal(130, all.Count);
        Assert.Equal(ids, all.Select(note => note.Id).ToHashSet());
        Assert.All(all, note => Assert.NotNull(note.ETag.ChangeVector));
    }

    [Fact]
    public async Task Query_gives_only_the_matching_projections_mapped_where_asked()
    {
        await _repository.Add(new Note(Guid.NewGuid(), "apple"));
        await _repository.Add(new Note(Guid.NewGuid(), "avocado"));
        await _repository.Add(new Note(Guid.NewGuid(), "banana"));

        var apples = await _repository.WithText("apple");
        // TextsStartingWith maps each match to its text and returns strings; banana matches
        // neither query.
        var texts = await _repository.TextsStartingWith("a");

        Assert.Equal("apple", Assert.Single(apples).Text);
        Assert.NotNull(apples.Single().ETag.ChangeVector);
        Assert.Equal(["apple", "avocado"], texts.Order());
    }

    [Fact]
    public async Task Store_takes_the_id_and_etag_from_the_options()
    {
        var storedId = Guid.NewGuid();
        var note = new Note(Guid.NewGuid(), "hello");
        // These options store the note under storedId instead of its own Id.
        var options = AdvancedOptions<Note>.Empty.WithId(_ => storedId);

        await Repository(new RavenSessionProvider(_store, "Notes"), options).Add(note);
        // This repository's options give the ETag A:999, which is not the stored document's change
        // vector, so its update must fail.
        var withStaleEtag = Repository(new RavenSessionProvider(_store, "Notes"), options.WithEtag(_ => new("A:999")));

        Assert.Equal("hello", (await _repository.Get(storedId)).Text);
        Assert.Null(await _repository.Find(note.Id));
        var stale = await Assert.ThrowsAsync<ETagMismatchException>(() => withStaleEtag.Update(note));
        Assert.Equal("A:999", stale.ExpectedChangeVector);
    }

    [Fact]
    public async Task An_expiry_from_the_options_becomes_expires_metadata()
    {
        var expires = DateTimeOffset.UtcNow.AddHours(1);
        var later = new Note(Guid.NewGuid(), "later");
        var past = new Note(Guid.NewGuid(), "past");
        // later expires in an hour and past expired an hour ago; the expiry reaches the document
        // as @expires metadata.
        var options = AdvancedOptions<Note>.Empty.WithExpiration(note => note == later ? expires : DateTimeOffset.UtcNow.AddHours(-1));
        var repository = Repository(new RavenSessionProvider(_store, "Notes"), options);

        await repository.Add(later);
        await repository.Add(past);

        using var session = _store.OpenAsyncSession("Notes");
        var stored = await session.LoadAsync<QueryModel<Note>>($"{typeof(Note)}/{later.Id}");
        Assert.Equal(expires, session.Advanced.GetMetadataFor(stored!)["@expires"]);
        // past was stored but counts as expired, so Find gives null, while later is still found.
        Assert.Null(await _repository.Find(past.Id));
        Assert.Equal("later", (await _repository.Get(later.Id)).Text);
    }

    [Fact]
    public async Task Session_providers_open_sessions_on_the_database_they_name()
    {
        // The database name changes between the two Adds, and each note lands in the database
        // named at its Add. This shows the provider reads the name for each session.
        var configuration = new SwitchableLogConfiguration { DatabaseName = "First" };
        var switching = Repository(new LogSessionProvider(_store, configuration));
        var first = new Note(Guid.NewGuid(), "first");
        var second = new Note(Guid.NewGuid(), "second");

        await switching.Add(first);
        configuration.DatabaseName = "Second";
        await switching.Add(second);

        Assert.Equal([first.Id], (await Repository(new RavenSessionProvider(_store, "First")).All()).Select(note => note.Id));
        Assert.Equal([second.Id], (await Repository(new RavenSessionProvider(_store, "Second")).All()).Select(note => note.Id));
    }

    /// <summary>
    /// Builds a NoteRepository whose Logger writes to _logged; options may be null and are passed
    /// on as given.
    /// </summary>
    private NoteRepository Repository(IRavenSessionProvider sessionProvider, AdvancedOptions<Note>? options = null) =>
        new(sessionProvider, new Logger(_logged), options);
}
