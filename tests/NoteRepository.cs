/*
 * A caller's own repository of notes, with queries through the protected Query methods.
 */
using Lantenix.Common.Logging;
using Lantenix.Common.RavenDb;

namespace Lantenix.Common.Projections.RavenDb.Tests;

public class NoteRepository(IRavenSessionProvider sessionProvider, ILog log, AdvancedOptions<Note>? options = null)
    : GenericProjectionRepository<Note>(sessionProvider, log, options)
{
    public Task<IReadOnlyCollection<Note>> WithText(string text) => Query(model => model.Cargo.Text == text);

    public Task<IReadOnlyCollection<string>> TextsStartingWith(string prefix) =>
        Query(model => model.Cargo.Text.StartsWith(prefix), model => model.Cargo.Text);
}
