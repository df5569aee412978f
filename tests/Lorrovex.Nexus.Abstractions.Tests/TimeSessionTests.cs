/*
 * Checks that BoundTimeEngineSession binds an ITimeEngineWirePort to one trimmed database name and
 * forwards each ISessionCore call to the wire with its arguments. It also checks
 * TimeSchemaParity's name lists against the real DTO properties, the ISessionCore methods and the
 * index-kind byte values.
 */
namespace Lorrovex.Nexus.Abstractions.Tests;

public class TimeSessionTests
{
    [Fact]
    public void Session_calls_reach_the_wire_with_the_trimmed_database_and_their_arguments()
    {
        var wire = new InMemoryTimeWire();
        // The name "  telemetry " is trimmed at construction, so every forwarded call carries
        // "telemetry".
        ISessionCore session = new BoundTimeEngineSession(wire, "  telemetry ");

        ResultAssert.Ok(session.RegisterEventTable(NexusAppEventCatalog.CreateSchema()));
        Assert.True(session.AppendSample(7, 100, 1.5).IsSuccess());
        var eventId = ResultAssert.Ok(session.AppendEvent(1, 200, []));
        // The event at timestamp 200 falls inside the half-open range 150 to 250 on table 1.
        var events = ResultAssert.Ok(session.QueryEvents(1, 150, 250, 5));

        Assert.Equal(eventId, Assert.Single(events).EventId);
        Assert.Equal(
            [
                "telemetry:RegisterEventTable(nexus_app_events)",
                "telemetry:AppendSample(7,100,1.5)",
                "telemetry:AppendEvent(1,200)",
                "telemetry:QueryEvents(1,150,250,5)",
            ],
            wire.Calls);
    }

    [Theory]
    [InlineData("")]
    [InlineData("   ")]
    public void Session_refuses_a_blank_database(string database)
    {
        // An empty or all-space database throws ArgumentException at construction, before any wire
        // call.
        Assert.Throws<ArgumentException>(() => new BoundTimeEngineSession(new InMemoryTimeWire(), database));
    }

    /// <summary>
    /// Each listed name must be a public instance property of its DTO, and TimeCellDto has no
    /// "CellType". The session list holds 11 distinct names, each of them an ISessionCore method.
    /// The three index-kind constants equal the enum's byte values.
    /// </summary>
    [Fact]
    public void Parity_names_are_members_of_their_types()
    {
        (Type Dto, IEnumerable<string> Names)[] lists =
        [
            (typeof(TimeDoctorSnapshot), TimeSchemaParity.DoctorReportToSnapshot.Values),
            (typeof(TimeSeriesKeyDto), TimeSchemaParity.SeriesKeyProperties),
            (typeof(TimeSampleDto), TimeSchemaParity.SampleProperties),
            (typeof(TimeCellDto), TimeSchemaParity.CellProperties),
            (typeof(TimeEventFieldDto), TimeSchemaParity.EventFieldProperties),
            (typeof(TimeEventTableSchemaDto), TimeSchemaParity.EventTableSchemaProperties),
        ];
        foreach (var (dto, names) in lists)
        {
            Assert.All(names, name => Assert.True(TimeSchemaParity.HasPublicInstanceProperty(dto, name), $"{dto.Name}.{name}"));
        }

        Assert.False(TimeSchemaParity.HasPublicInstanceProperty(typeof(TimeCellDto), "CellType"));
        Assert.Equal(11, TimeSchemaParity.SessionCoreMethodNames.Distinct().Count());
        Assert.All(TimeSchemaParity.SessionCoreMethodNames, name => Assert.NotNull(typeof(ISessionCore).GetMethod(name)));
        Assert.Equal(TimeSchemaParity.IndexKindNone, (byte)TimeEventFieldIndexKindDto.None);
        Assert.Equal(TimeSchemaParity.IndexKindInverted, (byte)TimeEventFieldIndexKindDto.String);
        Assert.Equal(TimeSchemaParity.IndexKindFullText, (byte)TimeEventFieldIndexKindDto.Text);
    }
}
