/*
 * Runs the safety activity API end to end through a fresh TestHost in each test, whose clients
 * send requests as a named user ("admin", "reader") or as nobody (null). Each test creates records
 * over HTTP, reads them back by id, by filtered list and by all-list, and then updates and deletes
 * them, asserting on the JSON that comes back. The static helpers build the request bodies: a
 * participant list of one user, file lists derived from a single name, and an activity body whose
 * category field name varies by service.
 */
using System.Text.Json.Nodes;
using NPOI.XSSF.UserModel;

namespace Zalvotia.Ics.SafetyActivities.Tests;

/// <summary>
/// One test per job of the module, over HTTP as its callers use it.
/// </summary>
public class JobTests
{
    private const string Api = "api/app/";
    /// <summary>
    /// These are fixed GUID strings, so an assertion can compare them directly with the id text the
    /// server echoes back.
    /// </summary>
    public static readonly string User1 = "00000000-0000-0000-0000-000000000041", User2 = "00000000-0000-0000-0000-000000000042";

    /// <summary>
    /// Both users get the same display name, so only the id tells one participant from the other.
    /// </summary>
    public static object[] Users(string id) => [new { id, name = "张伟" }];
    public static object[] Files(string name) => [new { fileName = name, fileUrl = "/files/" + name }];

    /// <summary>
    /// The file names derive from the activity name, so "安全例会" gives 安全例会.pdf, 安全例会.mp4 and
    /// 安全例会.jpg, and each list can be checked on its own after a round trip.
    /// </summary>
    public static Dictionary<string, object?> Activity(string categoryField, Guid category, string name, string time, string user) => new()
    {
        [categoryField] = category, ["name"] = name, ["time"] = time, ["discer"] = "王强",
        ["joinUsers"] = Users(user), ["recordFiles"] = Files(name + ".pdf"), ["videoFiles"] = Files(name + ".mp4"), ["checkInFiles"] = Files(name + ".jpg")
    };

    [Theory]
    [InlineData("metting-category")]
    [InlineData("training-category")]
    [InlineData("discs-category")]
    public async Task Categories_are_created_read_listed_updated_and_deleted(string service)
    {
        using var host = new TestHost();
        var admin = host.As("admin");
        var id = await admin.PostIdAsync(Api + service, new { name = "班前会", no = "C01" });
        await admin.PostIdAsync(Api + service, new { name = "月度会", no = "C02" });

        Assert.Equal("班前会", (await admin.GetJsonAsync($"{Api}{service}/{id}"))["name"]!.ToString());
        // The test expects both filters to match on part of the text: "C0" matches both C01 and
        // C02, and "月" keeps only 月度会, which leaves ["C02"].
        Assert.Equal(["C02"], (await admin.GetJsonAsync($"{Api}{service}?name=月&no=C0")).Values("no"));
        await admin.SendJsonAsync(HttpMethod.Put, $"{Api}{service}/{id}", new { name = "早会", no = "C03" });
        Assert.Equal(["C03"], (await admin.GetJsonAsync($"{Api}{service}?name=早")).Values("no"));
        (await admin.DeleteAsync($"{Api}{service}/{id}")).EnsureSuccessStatusCode();
        // After the delete, only the second category remains in the unfiltered all-list.
        Assert.Equal(["C02"], (await admin.GetJsonAsync($"{Api}{service}/all-list")).Values("no"));
    }

    [Theory]
    [InlineData("metting", "mettingCategoryId")]
    [InlineData("edu-training", "trainingCategoryId")]
    [InlineData("tch-disc", "discsCategoryId")]
    public async Task Activities_keep_participants_and_files_through_create_get_list_update_and_delete(string service, string categoryField)
    {
        using var host = new TestHost();
        var admin = host.As("admin");
        var category = Guid.NewGuid();
        var id = await admin.PostIdAsync(Api + service, Activity(categoryField, category, "安全例会", "2026-03-01T08:00:00", User1));
        await admin.PostIdAsync(Api + service, Activity(categoryField, Guid.NewGuid(), "月度会", "2026-04-01T08:00:00", User2));

        var got = await admin.GetJsonAsync($"{Api}{service}/{id}");
        Assert.Equal(User1, got["joinUsers"]![0]!["id"]!.ToString());
        Assert.Equal("安全例会.pdf", got["recordFiles"]![0]!["fileName"]!.ToString());
        Assert.Equal("安全例会.mp4", got["videoFiles"]![0]!["fileName"]!.ToString());
        Assert.Equal("/files/安全例会.jpg", got["checkInFiles"]![0]!["fileUrl"]!.ToString());
        // The two activities have different categories, so filtering by the first category must
        // return only the first id.
        Assert.Equal([id], (await admin.GetJsonAsync($"{Api}{service}?{categoryField}={category}")).Values("id"));

        // The update replaces each list as a whole: the participants become User2 alone, the
        // records become a single new.pdf, and the check-in files become empty.
        var update = Activity(categoryField, category, "安全例会", "2026-03-01T08:00:00", User2);
        update["recordFiles"] = Files("new.pdf");
        update["checkInFiles"] = Array.Empty<object>();
        await admin.SendJsonAsync(HttpMethod.Put, $"{Api}{service}/{id}", update);
        got = await admin.GetJsonAsync($"{Api}{service}/{id}");
        Assert.Equal(User2, got["joinUsers"]![0]!["id"]!.ToString());
        Assert.Equal("new.pdf", Assert.Single(got["recordFiles"]!.AsArray())!["fileName"]!.ToString());
        Assert.Empty(got["checkInFiles"]!.AsArray());

        (await admin.DeleteAsync($"{Api}{service}/{id}")).EnsureSuccessStatusCode();
        Assert.Equal(["月度会"], (await admin.GetJsonAsync($"{Api}{service}/all-list")).Values("name"));
    }

    [Theory]
    [InlineData("metting", "mettingCategoryId", "mettings-to-excel", "会议名称")]
    [InlineData("edu-training", "trainingCategoryId", "edu-trainings-to-excel", "培训名称")]
    [InlineData("tch-disc", "discsCategoryId", "tch-discs-to-excel", "交底名称")]
    public async Task Exports_download_the_filtered_records_as_a_workbook(string service, string categoryField, string export, string nameHeader)
    {
        using var host = new TestHost();
        var admin = host.As("admin");
        await admin.PostIdAsync(Api + service, Activity(categoryField, Guid.NewGuid(), "安全例会", "2026-03-01T08:00:00", User1));
        await admin.PostIdAsync(Api + service, Activity(categoryField, Guid.NewGuid(), "月度会", "2026-04-01T08:00:00", User1));
        await admin.PostIdAsync(Api + service, Activity(categoryField, Guid.NewGuid(), "月度总结会", "2026-05-01T08:00:00", User1));

        // "月度" matches 月度会 and 月度总结会 but not 安全例会; the answer names the file and its download URL,
        // and the workbook itself is then fetched from that URL.
        var file = await admin.GetJsonAsync($"{Api}{service}/{export}?name=月度");
        Assert.EndsWith(".xlsx", file["fileName"]!.ToString());
        var workbook = new XSSFWorkbook(await admin.GetStreamAsync(file["fileUrl"]!.ToString()));
        var sheet = workbook.GetSheetAt(0);
        Assert.Equal(["时间", nameHeader], sheet.GetRow(0).Cells.Take(2).Select(x => x.StringCellValue));
        // Range(1, LastRowNum) yields rows 1 to LastRowNum, so with two data rows LastRowNum is 2
        // and rows 1 and 2 are read past the header; absent rows are filtered out.
        var rows = Enumerable.Range(1, sheet.LastRowNum).Select(sheet.GetRow).Where(x => x != null).ToList();
        // The time column shows only the date, and Order() sorts the joined strings, so the check
        // does not depend on the order in which the export writes its rows.
        Assert.Equal(["2026-04-01 月度会", "2026-05-01 月度总结会"],
            rows.Select(x => x.GetCell(0).StringCellValue + " " + x.GetCell(1).StringCellValue).Order());
    }

    [Theory]
    [InlineData("edu-training")]
    [InlineData("tch-disc")]
    [InlineData("team-training")]
    public async Task Lists_by_participant_need_no_sign_in_and_give_only_that_participants_records(string service)
    {
        using var host = new TestHost();
        var admin = host.As("admin");
        var teamId = Guid.NewGuid();
        await admin.PostIdAsync(Api + service, new { teamId, time = "2026-03-01T08:00:00", joinUsers = Users(User1) });
        var joined = await admin.PostIdAsync(Api + service, new { teamId, time = "2026-03-02T08:00:00", joinUsers = Users(User2) });

        // A client with no user must still get an answer here; filtering by User2 leaves only the
        // second record, so totalCount is 1.
        var list = await host.As(null).GetJsonAsync($"{Api}{service}/list-no-permission?joinUserIds={User2}");
        Assert.Equal(1, (int)list["totalCount"]!);
        Assert.Equal([joined], list.Values("id"));
        Assert.Equal(User2, list["items"]![0]!["joinUsers"]![0]!["id"]!.ToString());
    }

    [Fact]
    public async Task Team_trainings_are_created_read_listed_by_team_and_time_updated_and_deleted()
    {
        using var host = new TestHost();
        var admin = host.As("admin");
        var team = Guid.NewGuid();
        var id = await admin.PostIdAsync(Api + "team-training",
            new { teamId = team, time = "2026-03-01T08:00:00", joinUsers = Users(User1), videoFiles = Files("a.mp4") });
        await admin.PostIdAsync(Api + "team-training", new { teamId = team, time = "2026-05-01T08:00:00" });
        await admin.PostIdAsync(Api + "team-training", new { teamId = Guid.NewGuid(), time = "2026-03-01T08:00:00" });

        var got = await admin.GetJsonAsync($"{Api}team-training/{id}");
        Assert.Equal(User1, got["joinUsers"]![0]!["id"]!.ToString());
        Assert.Equal("a.mp4", got["videoFiles"]![0]!["fileName"]!.ToString());
        // The two times bound a range: the first record is in the team and inside that range, the
        // May record falls outside it, and the third belongs to another team.
        Assert.Equal([id], (await admin.GetJsonAsync($"{Api}team-training?teamId={team}&times=2026-01-01&times=2026-04-01")).Values("id"));

        await admin.SendJsonAsync(HttpMethod.Put, $"{Api}team-training/{id}", new { teamId = team, time = "2026-03-01T08:00:00", videoFiles = Files("b.mp4") });
        got = await admin.GetJsonAsync($"{Api}team-training/{id}");
        Assert.Equal("b.mp4", Assert.Single(got["videoFiles"]!.AsArray())!["fileName"]!.ToString());
        // The update body has no joinUsers, and the test expects the stored participants to come
        // back empty rather than unchanged.
        Assert.Empty(got["joinUsers"]!.AsArray());

        (await admin.DeleteAsync($"{Api}team-training/{id}")).EnsureSuccessStatusCode();
        // Three records were created and one was deleted, which leaves two in the all-list.
        Assert.Equal(2, (await admin.GetJsonAsync(Api + "team-training/all-list"))["items"]!.AsArray().Count);
    }

    [Fact]
    public async Task Special_activities_keep_their_files_and_all_list_checks_the_list_permission()
    {
        using var host = new TestHost();
        var admin = host.As("admin");
        var id = await admin.PostIdAsync(Api + "special-activity", new { no = "SA01", name = "安全月", fileModels = Files("plan.doc") });
        await admin.PostIdAsync(Api + "special-activity", new { no = "SA02", name = "消防演练" });

        Assert.Equal("plan.doc", (await admin.GetJsonAsync($"{Api}special-activity/{id}"))["fileModels"]![0]!["fileName"]!.ToString());
        // "SA" matches both numbers, and "消防" keeps only 消防演练.
        Assert.Equal(["SA02"], (await admin.GetJsonAsync($"{Api}special-activity?no=SA&name=消防")).Values("no"));
        await admin.SendJsonAsync(HttpMethod.Put, $"{Api}special-activity/{id}", new { no = "SA01", name = "安全生产月", fileModels = Files("v2.doc") });
        Assert.Equal("v2.doc", (await admin.GetJsonAsync($"{Api}special-activity/{id}"))["fileModels"]![0]!["fileName"]!.ToString());
        (await admin.DeleteAsync($"{Api}special-activity/{id}")).EnsureSuccessStatusCode();

        Assert.Equal(["SA02"], (await host.As("reader").GetJsonAsync(Api + "special-activity/all-list")).Values("no"));
        // A signed-in reader may call all-list, but a request with no user gets 401.
        Assert.Equal(401, (int)(await host.As(null).GetAsync(Api + "special-activity/all-list")).StatusCode);
    }

    [Fact]
    public async Task Staff_lookups_answer_from_the_staff_management_service()
    {
        using var host = new TestHost();
        var client = host.As("reader");
        Assert.Equal(["S001", "S002", "S003"], (await client.GetJsonAsync(Api + "staff-management/all-staff-list")).Values("no"));
        Assert.Equal(2, (await client.GetJsonAsync(Api + "staff-management/all-post-list"))["items"]!.AsArray().Count);
        Assert.Equal(2, (await client.GetJsonAsync(Api + "staff-management/all-team-list"))["items"]!.AsArray().Count);
        Assert.Equal(3, (await client.GetJsonAsync(Api + "staff-management/all-department-list"))["items"]!.AsArray().Count);

        // The answer is the category id as a JSON string, and its ToString gives the bare Guid
        // that the next query passes on.
        var categoryId = (await client.SendJsonAsync(HttpMethod.Post, Api + "staff-management/query-department-category-id-by-no?no=DC02", new { })).ToString();
        Assert.Equal(["安全监察处"], (await client.GetJsonAsync(
            Api + "staff-management/all-department-info-list-by-category-id?departmentCategoryId=" + categoryId)).Values("name"));
    }

    [Fact]
    public async Task Sample_answers_42_and_its_authorized_variant_only_to_a_signed_in_user()
    {
        using var host = new TestHost();
        // The plain sample answers with no user at all, while the authorized variant answers the
        // reader and refuses an anonymous request with 401.
        Assert.Equal(42, (int)(await host.As(null).GetJsonAsync(Api + "sample"))["value"]!);
        Assert.Equal(42, (int)(await host.As("reader").GetJsonAsync(Api + "sample/authorized"))["value"]!);
        Assert.Equal(401, (int)(await host.As(null).GetAsync(Api + "sample/authorized")).StatusCode);
    }
}
