/*
 * Wraps the server's time-record endpoints as typed async calls. Each method builds an action
 * path, sometimes with query-string values or a JSON body from Newtonsoft.Json, and sends it
 * through the GET, POST, PUT or DELETE helpers inherited from BaseApiClient. It then turns the
 * returned text into a bool, a count or model objects. Every date and time leaves as a 14-digit
 * yyyyMMddHHmmss string. The time-line call is the one exception to plain deserialization. It
 * rewrites and vets embedded type names before it lets Json.NET build polymorphic objects from
 * them.
 */
using RalleLia.ChronosApi.Interfaces;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Geolocator.Abstractions;
using Plugin.Media.Abstractions;
using Plugin.Settings;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RalleLia.ChronosApi.Models.AddOfflineWorkday;

namespace RalleLia.ChronosApi.Client
{
  public class TimeRecordApiClient : BaseApiClient, ITimeRecordApiClient
  {
    /// <summary>
    /// Appends the controller segment to the BaseURL that the base constructor set up, so each
    /// relative action name below resolves under it. It is appended once per instance; a second
    /// append would double the segment.
    /// </summary>
    public TimeRecordApiClient() : base()
    {
      BaseURL += "TimeRecords/";
    }

    /// <summary>
    /// A missing photo is sent as an empty string rather than null, so the DTO always carries a
    /// string value.
    /// </summary>
    private string ConvertPhotoToBase64(byte[] photoData)
    {
      if (photoData == null)
      {
        return "";
      }
      else
      {
        return Convert.ToBase64String(photoData);
      }
    }

    public async Task<bool> RegisterStartWorkdayAsync(long userId, DateTime localDateTime, GeoInformation geoInformation, byte[] photoData)
    {
      // The timestamp is sent as local wall-clock digits with no zone offset; 14:05:09 ends in
      // "140509".
      var localDateTimeStr = localDateTime.ToString("yyyyMMddHHmmss");
      var dto = new TimeRecordStatusDTO { UserId = userId, LocalDateTime = localDateTimeStr, GeoInformation = geoInformation, PhotoDataBase64 = ConvertPhotoToBase64(photoData) };
      var bodyContent = JsonConvert.SerializeObject(dto);
      var result = await PostAsync("RegisterStartWorkday", bodyContent, true, ENoInternetConnectionResponse.SHOW_MESSAGE);
      // The comparison ignores case, so "true", "True" and "TRUE" all count as success, and any
      // other text counts as failure.
      return result.ToUpper() == "TRUE";
    }

    public async Task<bool> RegisterEndWorkdayAsync(long userId, DateTime localDateTime, GeoInformation geoInformation, byte[] photoData)
    {
      var localDateTimeStr = localDateTime.ToString("yyyyMMddHHmmss");
      var dto = new TimeRecordStatusDTO { UserId = userId, LocalDateTime = localDateTimeStr, GeoInformation = geoInformation, PhotoDataBase64 = ConvertPhotoToBase64(photoData) };
      var bodyContent = JsonConvert.SerializeObject(dto);
      var result = await PostAsync("RegisterEndWorkday", bodyContent, true, ENoInternetConnectionResponse.SHOW_MESSAGE);
      return result.ToUpper() == "TRUE";
    }

    /// <summary>
    /// Same flow as the start and end calls, but the DTO also carries the pause reason and the
    /// free-text extra information.
    /// </summary>
    public async Task<bool> RegisterPauseWorkdayAsync(long userId, DateTime localDateTime, EPauseReason reason, string extraInformation, GeoInformation geoInformation, byte[] photoData)
    {
      var localDateTimeStr = localDateTime.ToString("yyyyMMddHHmmss");
      var dto = new PauseTimeRecordStatusDTO 
      { 
        UserId = userId, 
        LocalDateTime = localDateTimeStr, 
        GeoInformation = geoInformation, 
        Reason = reason, 
        ExtraInformation = extraInformation, 
        PhotoDataBase64 = ConvertPhotoToBase64(photoData)
      };
      var bodyContent = JsonConvert.SerializeObject(dto);
      var result = await PostAsync("RegisterPauseWorkday", bodyContent, true, ENoInternetConnectionResponse.SHOW_MESSAGE);
      return result.ToUpper() == "TRUE";
    }

    public async Task<bool> RegisterResumeWorkdayAsync(long userId, DateTime localDateTime, GeoInformation geoInformation, byte[] photoData)
    {
      var localDateTimeStr = localDateTime.ToString("yyyyMMddHHmmss");
      var dto = new TimeRecordStatusDTO { UserId = userId, LocalDateTime = localDateTimeStr, GeoInformation = geoInformation, PhotoDataBase64 = ConvertPhotoToBase64(photoData) };
      var bodyContent = JsonConvert.SerializeObject(dto);
      var result = await PostAsync("RegisterResumeWorkday", bodyContent, true, ENoInternetConnectionResponse.SHOW_MESSAGE);
      return result.ToUpper() == "TRUE";
    }

    public async Task<List<TimeRecordExtended>> GetTimeRecordByUserAsync(long userId, DateTime localStartDate, DateTime localEndDate)
    {
      // The query string is built with string.Format and is not URL-encoded; it holds only numbers
      // and digit-only dates.
      var result = JsonConvert.DeserializeObject<List<TimeRecord>>(await GetAsync(string.Format("GetTimeRecordByUser?userId={0}&localStartDate={1}&localEndDate={2}", userId, localStartDate.ToString("yyyyMMddHHmmss"), localEndDate.ToString("yyyyMMddHHmmss"))));
      var resultExt = new List<TimeRecordExtended>();
      // A null deserialization result becomes an empty list. Otherwise each record is wrapped by
      // TimeRecordExtended.FromTimeRecord, keeping the server's order.
      if (result != null) 
      {
        foreach (var item in result)
        {
          resultExt.Add(TimeRecordExtended.FromTimeRecord(item));
        }
      }
      return resultExt;
    }

    public async Task<bool> UpdateAsync(TimeRecord timeRecord)
    {
      // Re-convert object to be send in PUT method
      var bodyContent = JsonConvert.SerializeObject(TimeRecordDTO.FromTimeRecord(timeRecord));
      var result = await PutAsync("UpdateTimeRecordWithDTO", bodyContent);
      return result.ToUpper() == "TRUE";
    }

    public async Task<List<TimeRecordWorkDay>> GetTimeRecordWorkdayByUserAsync(long userId, DateTime localStartDate, DateTime localEndDate)
    {
      // The deserializer's output goes straight back to the caller, with no empty-response guard
      // and no wrapping into extended records.
      var result = JsonConvert.DeserializeObject<List<TimeRecordWorkDay>>(await GetAsync(string.Format("GetTimeRecordWorkDayByUser?userId={0}&localStartDate={1}&localEndDate={2}", userId, localStartDate.ToString("yyyyMMddHHmmss"), localEndDate.ToString("yyyyMMddHHmmss"))));
      return result;
    }

    public async Task<List<TimeRecordWorkDay>> GetTimeRecordWorkDayByUserStartDateBetweenAsync(long userId, DateTime localStartDate, DateTime localEndDate)
    {
      // Same range shape as the call above, but it sends the dates as fromLocalStartDate and
      // toLocalStartDate, matching the server's filter on start dates.
      var result = JsonConvert.DeserializeObject<List<TimeRecordWorkDay>>(await GetAsync(string.Format("GetTimeRecordWorkDayByUserStartDateBetween?userId={0}&fromLocalStartDate={1}&toLocalStartDate={2}", userId, localStartDate.ToString("yyyyMMddHHmmss"), localEndDate.ToString("yyyyMMddHHmmss"))));
      return result;
    }

    public async Task<List<TimeRecordWorkDay>> GetTimeRecordWorkdayByCustomerAsync(DateTime localStartDate, DateTime localEndDate)
    {
      // The customer is not passed; only the date range goes in the query.
      var result = JsonConvert.DeserializeObject<List<TimeRecordWorkDay>>(await GetAsync("GetTimeRecordWorkDayByCustomer?localStartDate=" + localStartDate.ToString("yyyyMMddHHmmss") + "&localEndDate=" + localEndDate.ToString("yyyyMMddHHmmss")));
      return result;
    }

    public async Task<List<TimeRecordExtended>> GetLastXByCustomer(int numberRecords)
    {
      // numberRecords is passed through unchecked, so the server decides how zero or negative
      // values behave.
      var result = JsonConvert.DeserializeObject<List<TimeRecord>>(await GetAsync(string.Format("GetLastXByCustomer?numberRecords={0}", numberRecords)));
      var resultExt = new List<TimeRecordExtended>();
      if (result != null)
      {
        foreach (var item in result)
        {
          resultExt.Add(TimeRecordExtended.FromTimeRecord(item));
        }
      }
      return resultExt;
    }

    public async Task<List<TimeRecordExtended>> GetLastXByAssignedUsersAsync(int numberRecords)
    {
      var result = JsonConvert.DeserializeObject<List<TimeRecord>>(await GetAsync(string.Format("GetLastXByAssignedUsers?numberRecords={0}", numberRecords)));
      var resultExt = new List<TimeRecordExtended>();
      if (result != null)
      {
        foreach (var item in result)
        {
          resultExt.Add(TimeRecordExtended.FromTimeRecord(item));
        }
      }
      return resultExt;
    }

    public async Task<TimeRecordTimeLine> GetInTimeLineAsync(long userId, DateTime localStartDate, DateTime localEndDate)
    {
      // The server sends the time line with embedded $type names that refer to its own namespace
      // and assembly.
      var serialized = await GetAsync(string.Format("GetInTimeLineSerialized?userId={0}&localStartDate={1}&localEndDate={2}", userId, localStartDate.ToString("yyyyMMddHHmmss"), localEndDate.ToString("yyyyMMddHHmmss")));
      // Sustitución de nombre de interfaces
      serialized = serialized.Replace("Rentaria.Chronos.TimeRecordRepository.Entities.TimeLine", "RalleLia.ChronosApi.Models.TimeLine");
      serialized = serialized.Replace(", Rentaria.Chronos.TimeRecordRepository.Entities", ", RalleLia");
      TimeRecordTimeLine result = null;
      try
      {
        // Blank text skips the type check and goes straight to the deserializer.
        if (!string.IsNullOrWhiteSpace(serialized))
        {
          // The check runs on a parsed token tree before TypeNameHandling is switched on, so a
          // disallowed $type throws here before any object of that type is created.
          EnsureTimeLineTypes(JToken.Parse(serialized));
        }
        // Auto lets Json.NET honour $type where the declared type differs from the actual one,
        // which time-line data needs to rebuild its concrete entries.
        var settings = new JsonSerializerSettings
        {
          TypeNameHandling = TypeNameHandling.Auto,
          TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Full
        };
        result = JsonConvert.DeserializeObject<TimeRecordTimeLine>(serialized, settings);
      }
      catch (Exception)
      {
        result = new TimeRecordTimeLine();
        result.LocalStartDate = localStartDate;
        result.LocalEndDate = localEndDate;
        result.Data = new List<TimeRecordTimeLineData>();
      }
      return result;
    }

    /// <summary>
    /// Walks every nested token and checks only properties named "$type"; everything else is
    /// ignored.
    /// </summary>
    private static void EnsureTimeLineTypes(JToken token)
    {
      // A lone value such as a string or number has no descendants and so nothing to check.
      if (!(token is JContainer container))
      {
        return;
      }
      foreach (var descendant in container.Descendants())
      {
        if (!(descendant is JProperty property) || property.Name != "$type")
        {
          continue;
        }
        // A non-string $type value becomes null and is then rejected below.
        var typeName = property.Value.Type == JTokenType.String ? (string)property.Value : null;
        var parts = typeName?.Split(',');
        // Each type name must have a type part and an assembly part, must not be generic (no '['),
        // and must sit in the local TimeLine namespace with an assembly of exactly "RalleLia". For
        // example, "RalleLia.ChronosApi.Models.TimeLine.Work, RalleLia" passes, while
        // "System.IO.FileInfo, mscorlib" throws.
        if (parts == null || parts.Length < 2 || typeName.IndexOf('[') >= 0
          || !parts[0].Trim().StartsWith("RalleLia.ChronosApi.Models.TimeLine.", StringComparison.Ordinal)
          || parts[1].Trim() != "RalleLia")
        {
          throw new JsonSerializationException("Unexpected type in time line data: " + typeName);
        }
      }
    }

    public async Task<List<TimeRecordExtended>> GetByWorkDayAsync(long workDayId)
    {
      // Same wrapping as the other extended-record queries: null becomes an empty list, otherwise
      // each item is converted in order.
      var result = JsonConvert.DeserializeObject<List<TimeRecord>>(await GetAsync(string.Format("GetByWorkday?workDayId={0}", workDayId)));
      var resultExt = new List<TimeRecordExtended>();
      if (result != null)
      {
        foreach (var item in result)
        {
          resultExt.Add(TimeRecordExtended.FromTimeRecord(item));
        }
      }
      return resultExt;
    }

    public async Task<TimeRecord> GetTimeRecordByIdAsync(long timeRecordId)
    {
      var stringData = await GetAsync(string.Format("GetTimeRecordById?timeRecordId={0}", timeRecordId));
      TimeRecord result = null;
      // Only an exactly empty response means "not found" and returns null; any other text is
      // deserialized.
      if (stringData != "")
      {
        result = JsonConvert.DeserializeObject<TimeRecord>(stringData);
      }
      return result;
    }

    public async Task<List<TimeRecordWorkDay>> GetTimeRecordWorkDayByAssignedUsersAsync(DateTime localStartDate, DateTime localEndDate)
    {
      var result = JsonConvert.DeserializeObject<List<TimeRecordWorkDay>>(await GetAsync("GetTimeRecordWorkDayByAssignedUsers?localStartDate=" + localStartDate.ToString("yyyyMMddHHmmss") + "&localEndDate=" + localEndDate.ToString("yyyyMMddHHmmss")));
      return result;
    }

    public async Task AddOfflineWorkdayAsync(AddOfflineWorkdayDTO dto)
    {
      var bodyContent = JsonConvert.SerializeObject(dto);      
      // The response text is discarded, so callers get no success flag from this call.
      await PostAsync("AddOfflineWorkday", bodyContent);
    }

    public async Task<bool> DeleteWorkdayAsync(long workdayId)
    {
      // Uses the DELETE helper and reads success from the same case-insensitive "TRUE" reply as
      // the other commands.
      var result = await DeleteAsync(string.Format("DeleteWorkDay?workDayId={0}", workdayId));
      return result.ToUpper() == "TRUE";
    }

    public async Task<List<HistoricalTimeRecordDTO>> GetTimeRecordHistoryById(long timeRecordId)
    {
      var url = $"GetTimeRecordHistoryById?timeRecordId={timeRecordId}";
      var response = await GetAsync(url);
      
      // Null or empty text yields an empty list, so callers can iterate without a null check.
      if (string.IsNullOrEmpty(response))
      {
        return new List<HistoricalTimeRecordDTO>();
      }

      return JsonConvert.DeserializeObject<List<HistoricalTimeRecordDTO>>(response);
    }

    public async Task<List<TimeRecord>> GetTimeRecordsNotValidatedAsync()
    {
      var url = "GetTimeRecordsNotValidated";
      var response = await GetAsync(url);
      
      if (string.IsNullOrEmpty(response))
      {
        return new List<TimeRecord>();
      }

      return JsonConvert.DeserializeObject<List<TimeRecord>>(response);
    }

    public async Task<bool> ValidateTimeRecordAsync(long timeRecordId)
    {
      var url = $"ValidateTimeRecord?timeRecordId={timeRecordId}";
      // The id travels in the query string, and the PUT body is an empty string.
      var result = await PutAsync(url, "");
      return result.ToUpper() == "TRUE";
    }

    public async Task<bool> UnvalidateTimeRecordAsync(long timeRecordId)
    {
      var url = $"UnvalidateTimeRecord?timeRecordId={timeRecordId}";
      var result = await PutAsync(url, "");
      return result.ToUpper() == "TRUE";
    }

    public async Task<List<TimeRecord>> GetCurrentWorkDayAsync(long userId)
    {
      var url = $"GetCurrentWorkDay?userId={userId}";
      var response = await GetAsync(url);
      
      if (string.IsNullOrEmpty(response))
      {
        return new List<TimeRecord>();
      }

      return JsonConvert.DeserializeObject<List<TimeRecord>>(response);
    }

    public async Task<bool> UpdateCompleteWorkdayAsync(UpdateTimeRecordsWorkdayDTO updatecompleteworkday)
    {
      var bodyContent = JsonConvert.SerializeObject(updatecompleteworkday);
      var result = await PutAsync("UpdateCompleteWorkday", bodyContent);
      // Unlike the "TRUE"-based commands, success here means the server returned an empty body;
      // any text at all counts as failure.
      return result == "";
    }

    public async Task<bool> InsertUpdateCompleteWorkdayWithWorkintervalsAsync(UpdateTimeRecordsWorkdayWithWorkIntervalDTO updatetimerecordsworkdaywithworkinterval)
    {
      var bodyContent = JsonConvert.SerializeObject(updatetimerecordsworkdaywithworkinterval);
      var result = await PutAsync("InsertUpdateCompleteWorkdayWithWorkintervals", bodyContent);
      return result == "";
    }

    /// <summary>
    /// An empty response means no pending request and returns null rather than an empty object.
    /// </summary>
    public async Task<UpdateTimeRecordsWorkdayDTO> GetUpdateCompleteWorkdayPendingRequestByWorkdayId(long workdayId)
    {
      var url = $"GetUpdateCompleteWorkdayPendingRequestByWorkdayId?workdayId={workdayId}";
      var response = await GetAsync(url);
      
      if (string.IsNullOrEmpty(response))
      {
        return null;
      }

      return JsonConvert.DeserializeObject<UpdateTimeRecordsWorkdayDTO>(response);
    }

    public async Task<UpdateTimeRecordsWorkdayDTO> GetUpdateCompleteWorkdayPendingRequest(long pendingRequestId)
    {
      var url = $"GetUpdateCompleteWorkdayPendingRequest?pendingRequestId={pendingRequestId}";
      var response = await GetAsync(url);
      
      if (string.IsNullOrEmpty(response))
      {
        return null;
      }

      return JsonConvert.DeserializeObject<UpdateTimeRecordsWorkdayDTO>(response);
    }

    public async Task<UpdateTimeRecordsWorkdayDTO> GetAddCompleteWorkdayPendingRequest(long pendingRequestId)
    {
      var url = $"GetAddCompleteWorkdayPendingRequest?pendingRequestId={pendingRequestId}";
      var response = await GetAsync(url);
      
      if (string.IsNullOrEmpty(response))
      {
        return null;
      }

      return JsonConvert.DeserializeObject<UpdateTimeRecordsWorkdayDTO>(response);
    }

    public async Task<int> GetNumberPendingRequestsByCustomerAsync()
    {
      var url = "GetNumberPendingRequestsByCustomer";
      var response = await GetAsync(url);
      
      // Any non-numeric or empty reply is reported as zero pending requests.
      if (int.TryParse(response, out int count))
      {
        return count;
      }
      
      return 0;
    }

    public async Task<List<TimeRecordPendingRequest>> GetPendingRequestsByCustomerAsync()
    {
      var url = "GetPendingRequestsByCustomer";
      var response = await GetAsync(url);
      
      // This list query returns null on an empty response, unlike the history and validation
      // queries, which return an empty list.
      if (string.IsNullOrEmpty(response))
      {
        return null;
      }

      return JsonConvert.DeserializeObject<List<TimeRecordPendingRequest>>(response);
    }

    public async Task<DeleteWorkDayPendingRequest> GetDeleteWorkdayPendingRequestAsync(long pendingRequestId)
    {
      var url = $"GetDeleteWorkdayPendingRequest?pendingRequestId={pendingRequestId}";
      var response = await GetAsync(url);
      
      if (string.IsNullOrEmpty(response))
      {
        return null;
      }

      return JsonConvert.DeserializeObject<DeleteWorkDayPendingRequest>(response);
    }

    public async Task<bool> ApprovePendingRequestAsync(long pendingRequestId)
    {
      var url = $"ApprovePendingRequest?pendingRequestId={pendingRequestId}";
      var result = await PostAsync(url, "");
      // Upper-casing cannot turn non-empty text into an empty string, so this is true only when
      // the server returns an empty body.
      return result.ToUpper() == "";
    }

    public async Task<bool> RejectPendingRequestAsync(long pendingRequestId)
    {
      var url = $"RejectPendingRequest?pendingRequestId={pendingRequestId}";
      var result = await PostAsync(url, "");
      // Same rule as approval: only an empty reply counts as success.
      return result.ToUpper() == "";
    }
  }
}
