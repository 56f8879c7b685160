namespace RalleLia.Pages.Projects
{
    internal enum EOptionType
    {
        NoProjectAssigned,
        ChangeCustomer,
        ChangeProject,
        ChangeTask,
    }
}
