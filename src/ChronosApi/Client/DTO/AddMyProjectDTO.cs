namespace RalleLia.ChronosApi.Client.DTO
{
    public class AddMyProjectDTO
    {
        public string Name { get; set; }

        public long MyCustomerId { get; set; }
    }
}
