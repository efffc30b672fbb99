using System;
using System.Net.Http;
using System.Text;
using Braredex.Tracker.Client.Dto;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Braredex.Tracker.Client
{
    /// <summary>
    /// Posts each report as JSON to the tracker service ("user/updated", "user/deposit" under its
    /// address, which ends in '/'), the reason by name. Without an address the reports go nowhere. The DTO
    /// is serialized before the call returns, so the caller may change and send it again.
    /// </summary>
    public sealed class TrackerClient : ITrackerClient
    {
        private static readonly HttpClient Http = new HttpClient();

        private readonly Uri _serviceAddress;

        public TrackerClient(Uri serviceAddress)
        {
            _serviceAddress = serviceAddress;
        }

        public void TrackUserUpdated(TrackerUserUpdatedDto userUpdatedDto)
        {
            Post("user/updated", userUpdatedDto);
        }

        public void TrackUserDeposit(TrackerUserUpdatedDto userUpdatedDto)
        {
            Post("user/deposit", userUpdatedDto);
        }

        private void Post(string path, TrackerUserUpdatedDto userUpdatedDto)
        {
            if (_serviceAddress == null)
                return;

            var content = new StringContent(JsonConvert.SerializeObject(userUpdatedDto, new StringEnumConverter()), Encoding.UTF8, "application/json");
            Http.PostAsync(new Uri(_serviceAddress, path), content);
        }
    }
}
