/*
 * Tests the rules the activity endpoints keep by driving them over HTTP against a host started
 * fresh for each test, so no records are shared between tests. Each test seeds records as admin
 * with PostIdAsync. It then reads them back through GetJsonAsync and Values, or checks only the
 * status code of raw client calls. The AutoMapper test needs no host.
 */
using System.Net;

namespace Zalvotia.Ics.SafetyActivities.Tests;

/// <summary>
/// The rules the jobs rest on: list filters, paging, permissions and unknown ids.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// A relative prefix resolved against the test client's base address; every request URL starts
    /// with it.
    /// </summary>
    private const string Api = "api/app/";

    /// <summary>
    /// The same checks run for three services, each naming its category filter differently in both
    /// the request body and the query string.
    /// </summary>
    [Theory]
    [InlineData("metting", "mettingCategoryId")]
    [InlineData("edu-training", "trainingCategoryId")]
    [InlineData("tch-disc", "discsCategoryId")]
    public async Task Blank_filters_are_skipped_filters_narrow_together_and_the_time_range_excludes_its_end(string service, string categoryField)
    {
        using var host = new TestHost();
        var admin = host.As("admin");
        var category = Guid.NewGuid();
        // The first and third records share a name, and the first and second share a category.
        // Their times fall on three consecutive days, so each filter below can single out
        // different records.
        var first = await admin.PostIdAsync(Api + service, JobTests.Activity(categoryField, category, "安全例会", "2026-03-01T00:00:00", JobTests.User1));
        var second = await admin.PostIdAsync(Api + service, JobTests.Activity(categoryField, category, "月度会", "2026-03-02T00:00:00", JobTests.User1));
        await admin.PostIdAsync(Api + service, JobTests.Activity(categoryField, Guid.NewGuid(), "安全例会", "2026-03-03T00:00:00", JobTests.User1));

        // A name of one space (%20) still returns all three records, so a whitespace-only filter
        // is ignored rather than matched.
        Assert.Equal(3, (int)(await admin.GetJsonAsync($"{Api}{service}?name=%20"))["totalCount"]!);
        // A single times value is expected to filter nothing, so only a pair acts as a range.
        Assert.Equal(3, (int)(await admin.GetJsonAsync($"{Api}{service}?times=2026-03-02T00:00:00"))["totalCount"]!);
        // The name part alone matches the first and third records, and the category alone matches
        // the first and second; only the first satisfies both, so the filters are combined with
        // AND.
        Assert.Equal([first], (await admin.GetJsonAsync($"{Api}{service}?name=安全&{categoryField}={category}")).Values("id"));
        // The third record's time equals the range end and is left out, while the first's equals
        // the start and is kept, so the range includes its start and excludes its end. Sorting by
        // time fixes the expected order.
        Assert.Equal([first, second], (await admin.GetJsonAsync(
            $"{Api}{service}?times=2026-03-01T00:00:00&times=2026-03-03T00:00:00&sorting=time")).Values("id"));
    }

    [Fact]
    public async Task A_list_gives_the_total_count_and_one_sorted_page()
    {
        using var host = new TestHost();
        var admin = host.As("admin");
        // The records are posted out of order so that the sort, not insertion order, decides which
        // record lands on the page.
        foreach (var no in new[] { "C2", "C1", "C3" })
        {
            await admin.PostIdAsync(Api + "metting-category", new { name = "会议", no });
        }

        // Sorted descending, the order is C3, C2, C1; skipping one and taking one leaves C2, while
        // totalCount still counts all three.
        var page = await admin.GetJsonAsync(Api + "metting-category?sorting=no%20desc&skipCount=1&maxResultCount=1");
        Assert.Equal(3, (int)page["totalCount"]!);
        Assert.Equal(["C2"], page.Values("no"));
    }

    [Fact]
    public async Task Changes_need_their_permission_and_reads_need_a_signed_in_reader()
    {
        using var host = new TestHost();
        var id = await host.As("admin").PostIdAsync(Api + "metting-category", new { name = "会议", no = "C1" });
        var reader = host.As("reader");
        var anonymous = host.As(null);

        // The reader may read but gets 403 on create, update and delete.
        Assert.Equal(HttpStatusCode.OK, (await reader.GetAsync($"{Api}metting-category/{id}")).StatusCode);
        Assert.Equal(HttpStatusCode.Forbidden, (await reader.PostAsync(Api + "metting-category", JsonContent(new { name = "x" }))).StatusCode);
        Assert.Equal(HttpStatusCode.Forbidden, (await reader.PutAsync($"{Api}metting-category/{id}", JsonContent(new { name = "x" }))).StatusCode);
        Assert.Equal(HttpStatusCode.Forbidden, (await reader.DeleteAsync($"{Api}metting-category/{id}")).StatusCode);
        // No header and the header value "stranger" are both expected to give 401, not 403.
        Assert.Equal(HttpStatusCode.Unauthorized, (await anonymous.GetAsync(Api + "metting-category")).StatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await host.As("stranger").GetAsync($"{Api}metting-category/{id}")).StatusCode);
        // Export and all-list routes are also expected to refuse anonymous calls.
        foreach (var url in new[] { "metting/mettings-to-excel", "edu-training/edu-trainings-to-excel", "tch-disc/tch-discs-to-excel",
                     "metting/all-list", "edu-training/all-list", "tch-disc/all-list", "team-training/all-list", "metting-category/all-list" })
        {
            Assert.Equal(HttpStatusCode.Unauthorized, (await anonymous.GetAsync(Api + url)).StatusCode);
        }
    }

    [Fact]
    public async Task An_unknown_id_is_not_found()
    {
        using var host = new TestHost();
        var admin = host.As("admin");
        // A freshly generated id matches no record, so get, update and delete are all expected to
        // answer 404.
        var url = $"{Api}metting/{Guid.NewGuid()}";
        Assert.Equal(HttpStatusCode.NotFound, (await admin.GetAsync(url)).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await admin.PutAsync(url, JsonContent(new { name = "x" }))).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await admin.DeleteAsync(url)).StatusCode);
    }

    [Fact]
    public void The_object_maps_pass_AutoMappers_validation()
    {
        // Fails if the profile leaves any destination member unmapped.
        new AutoMapper.MapperConfiguration(x => x.AddProfile<SafetyActivitiesApplicationAutoMapperProfile>()).AssertConfigurationIsValid();
    }

    /// <summary>
    /// Used with the raw client calls, whose status codes are checked directly instead of being
    /// asserted as successes.
    /// </summary>
    private static HttpContent JsonContent(object body) => System.Net.Http.Json.JsonContent.Create(body);
}
