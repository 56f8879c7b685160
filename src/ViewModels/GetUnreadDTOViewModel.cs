/*
 * Display wrapper for an unread notification. FromGetUnreadDTO copies the fields of a GetUnreadDTO
 * into a new instance and turns its local creation date into text with DateUtils.GetSmartDateText
 * for binding.
 */
using RalleLia.BL;
using RalleLia.Helpers.DateTimeHelper;
using RalleLia.Models;

namespace RalleLia.ViewModels
{
    public class GetUnreadDTOViewModel : GetUnreadDTO
    {
        /// <summary>
        /// Computed from Url on every read; the empty setter discards any assignment.
        /// </summary>
        public bool HasUrl {
            get
            {
                return !string.IsNullOrEmpty(this.Url);
            }
            private set { }
        }

        public string CreationDate { get; set; }

        public static GetUnreadDTOViewModel FromGetUnreadDTO(GetUnreadDTO dto)
        {
            return new GetUnreadDTOViewModel
            {
                Id = dto.Id,
                Title = dto.Title,
                Message = dto.Message,
                Product = dto.Product,
                Url = dto.Url,
                ImageUrl = dto.ImageUrl,
                CreationDate = DateUtils.GetSmartDateText(dto.LocalCreationDateInDate)
            };
        }
    }
}
