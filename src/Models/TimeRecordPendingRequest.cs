/*
 * A pending request from a user: ids, requester, request time in UTC and local form, operation
 * type and note, plus the inherited swipe flag.
 */
using System;
using RalleLia.Models.Enums;

namespace RalleLia.Models
{
	public class TimeRecordPendingRequest : SwipeAnimation
	{
		public long id { get; set; }

		public long customerId { get; set; }

		public long requestedByUserId { get; set; }

		public string requestedByUserName { get; set; }

		public DateTime requestedOnUtcDate { get; set; }

		public DateTime requestedOnLocalDate { get; set; }

		public EPendingRequestOperationType operationType { get; set; }

		/// <summary>
		/// Recomputed from operationType on each read, so it follows any change to that property.
		/// </summary>
		public string operationTypeDescription => operationType.ToFriendlyString();

		public string note { get; set; }
	}
}
