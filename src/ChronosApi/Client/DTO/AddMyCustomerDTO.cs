namespace RalleLia.ChronosApi.Client.DTO
{
    public class AddMyCustomerDTO
    {
        public string Name { get; set; }
    }
}
