/*
 * Keeps list data of any activity inside its ExtraProperties JSON object. Each setter parses the
 * object, replaces one named member with the serialized list and writes the text back. Each getter
 * parses the object and deserializes that member, returning an empty list when the member is
 * absent or null. Setting participants also rewrites the comma-joined id column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Zalvotia.Ics.SafetyActivities.FileManage;

namespace Zalvotia.Ics.SafetyActivities;

/// <summary>
/// Stores the participants and the named file lists of an activity, and reads them back. Reading
/// needs no service, so the service provider that some callers pass is not used.
/// </summary>
public static class MettingExtensions
{
    /// <summary>
    /// File lists share the same JSON object, so a file list saved under this name would overwrite
    /// the participants.
    /// </summary>
    private const string JoinUsersName = "JoinUsers";

    public static void SetJoinUsers(this SafetyActivityEntity entity, List<JoinUserModel> joinUsers)
    {
        SetProperty(entity, JoinUsersName, joinUsers);
        // For example, ids A and B give "A,B" and an empty list gives "". A null list clears the
        // column and stores a JSON null, which GetJoinUsers reads back as an empty list.
        entity.JoinUserIds = joinUsers == null ? null : string.Join(",", joinUsers.Select(x => x.Id));
    }

    public static void SetFlieModels(this SafetyActivityEntity entity, string name, List<FileInfoModel> fileModels)
    {
        SetProperty(entity, name, fileModels);
    }

    public static List<JoinUserModel> GetJoinUsers(this SafetyActivityEntity entity, IServiceProvider serviceProvider = null)
    {
        return GetProperty<JoinUserModel>(entity, JoinUsersName);
    }

    public static List<FileInfoModel> GetFileModels(this SafetyActivityEntity entity, string name, IServiceProvider serviceProvider = null)
    {
        return GetProperty<FileInfoModel>(entity, name);
    }

    private static void SetProperty<T>(SafetyActivityEntity entity, string name, List<T> value)
    {
        var properties = JsonNode.Parse(entity.ExtraProperties)!.AsObject();
        // Other members are kept and only this one is replaced, so lists stored under different
        // names coexist.
        properties[name] = JsonSerializer.SerializeToNode(value);
        entity.ExtraProperties = properties.ToJsonString();
    }

    private static List<T> GetProperty<T>(SafetyActivityEntity entity, string name)
    {
        // JsonNode.Parse throws on text that is not JSON; the default "{}" makes a new entity read
        // every list as empty.
        return JsonNode.Parse(entity.ExtraProperties)![name]?.Deserialize<List<T>>() ?? new List<T>();
    }
}
