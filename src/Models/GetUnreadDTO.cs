/*
 * Models an unread in-app notice and keeps its creation time twice: as the raw yyyyMMddHHmmss
 * string and as a DateTime parsed from it with the invariant culture.
 */
using RalleLia.Models.Enums;
using System;
using System.Globalization;

namespace RalleLia.Models
{
    public class GetUnreadDTO
    {
        private string _localCreationDate;

        public long Id { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public EProduct Product { get; set; }
        public string Url { get; set; }
        public string ImageUrl { get; set; }
        /// <summary>
        /// Only the LocalCreationDate setter writes this; it stays default(DateTime) until a
        /// non-empty string is assigned.
        /// </summary>
        public DateTime LocalCreationDateInDate { get; private set; }
        public string LocalCreationDate
        {
            get
            {
                return _localCreationDate;
            }
            set
            {
                _localCreationDate = value;
                // A null or empty value is stored but leaves the previously parsed date unchanged;
                // a non-empty string in another format makes ParseExact throw a FormatException.
                if (!string.IsNullOrEmpty(_localCreationDate))
                {
                    LocalCreationDateInDate = DateTime.ParseExact(_localCreationDate, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                }
            }
        }
    }
}
