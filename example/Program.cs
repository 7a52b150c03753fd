/*
 * Command-line demo that saves the JSON FlowState in the second argument under the flow name in
 * the first to flows.db, then prints the reloaded state and the clear result.
 */
#:project ../src/CalbeTia.Flow.csproj
#:package Microsoft.EntityFrameworkCore.Sqlite@10.0.15
#:property PublishAot=false
using CalbeTia.Core.Repository;
using CalbeTia.Flow.Abstraction;
using CalbeTia.Flow.Impl;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;

using var db = new FlowDbContext(new DbContextOptionsBuilder().UseSqlite("Data Source=flows.db").Options);
// EnsureCreated makes the schema only if the database does not exist yet.
db.Database.EnsureCreated();
var store = new EfFlowStateStore(new EfRepository<FlowStateItem>(db));
var state = JsonConvert.DeserializeObject<FlowState>(args[1]);
await store.SaveStateAsync(args[0], state);
Console.WriteLine(JsonConvert.SerializeObject(await store.LoadStateAsync(state!.FlowId)));
Console.WriteLine(await store.ClearStateAsync(state.FlowId));
