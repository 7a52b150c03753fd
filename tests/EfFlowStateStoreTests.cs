/*
 * xUnit tests for EfFlowStateStore on an in-memory SQLite database built in the constructor, so
 * each test starts empty. They check that a save under an existing name updates the row and a new
 * name adds one. They also check that a load keeps frame order and nested values, and that a
 * cleared or unknown id loads as null.
 */
using CalbeTia.Core.Repository;
using CalbeTia.Flow.Abstraction;
using CalbeTia.Flow.Impl;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

public class EfFlowStateStoreTests
{
    private readonly FlowDbContext db;
    private readonly EfFlowStateStore store;

    public EfFlowStateStoreTests()
    {
        // The connection stays open because an in-memory SQLite database exists only while its
        // connection is open.
        var connection = new SqliteConnection("Data Source=:memory:");
        connection.Open();
        db = new FlowDbContext(new DbContextOptionsBuilder().UseSqlite(connection).Options);
        db.Database.EnsureCreated();
        store = new EfFlowStateStore(new EfRepository<FlowStateItem>(db));
    }

    /// <summary>
    /// Builds a two-frame state with FlowId f1 from single-quoted JSON, which Newtonsoft accepts;
    /// only the first frame's step varies.
    /// </summary>
    private static FlowState State(string step) => JsonConvert.DeserializeObject<FlowState>(
        "{'FlowId':'f1','StateStack':[{'State':{'step':'" + step + "'}},{'State':{'__SequenceStep_Persisted_Values__':{'count':2}}}]}");

    [Fact]
    public async Task SaveUpdatesUnderSameNameAndAddsUnderAnother()
    {
        await store.SaveStateAsync("a", State("1"));
        var loaded = await store.LoadStateAsync("f1");
        loaded.StateStack[0].State["step"] = "2";
        await store.SaveStateAsync("a", loaded);
        await store.SaveStateAsync("b", State("3"));
        // Clearing the tracker makes the query read rows from the database instead of returning
        // instances already tracked.
        db.ChangeTracker.Clear();
        var rows = db.Set<FlowStateItem>().OrderBy(x => x.FlowName).ToList();
        Assert.Equal(new[] { "a", "b" }, rows.Select(x => x.FlowName));
        Assert.Equal("2", rows[0].FlowState.StateStack[0].State["step"]);
    }

    [Fact]
    public async Task LoadGivesFramesInOrderWithPersistedValuesAsDictionary()
    {
        await store.SaveStateAsync("a", State("1"));
        db.ChangeTracker.Clear();
        var state = await store.LoadStateAsync("f1");
        Assert.Equal("1", state.StateStack[0].State["step"]);
        var values = Assert.IsAssignableFrom<IDictionary<string, object>>(state.StateStack[1].State["__SequenceStep_Persisted_Values__"]);
        // Newtonsoft reads JSON integers as long, hence 2L.
        Assert.Equal(2L, values["count"]);
        Assert.Null(await store.LoadStateAsync("unknown"));
    }

    [Fact]
    public async Task ClearDeletesTheState()
    {
        await store.SaveStateAsync("a", State("1"));
        Assert.True(await store.ClearStateAsync("f1"));
        Assert.Null(await store.LoadStateAsync("f1"));
    }
}
