/*
 * Builds one row of the works list in the workday editor. LoadDataTemplate finds the
 * WorkdayEditView among parentValues and looks up the element named StackWorks through it. The
 * row's delete, edit and tap commands bind to that element's BindingContext, with the project as
 * their parameter. The display values (image, times, duration, customer, project name, animation)
 * come from the project itself.
 */
using System.Linq;
using RalleLia.Components;
using Xamarin.Forms;

namespace RalleLia.Views
{
    public partial class WorkdayEditView : ContentPage
    {
        private sealed partial class ProjectItemTemplate
        {
            /// <summary>
            /// Must be assigned before LoadDataTemplate runs: a null array makes OfType throw.
            /// </summary>
            internal object[] parentValues;

            internal object LoadDataTemplate()
            {
                var page = parentValues.OfType<WorkdayEditView>().FirstOrDefault();
                // If parentValues holds no WorkdayEditView, stackWorks is null, so the command
                // bindings have no source and their paths resolve against the project instead of
                // the page.
                object stackWorks = page?.FindByName<object>("StackWorks");

                var projectItem = new ProjectItem();
                projectItem.SetBinding(ProjectItem.DeleteCommandProperty, new Binding("BindingContext.DeleteProjectCommand", source: stackWorks));
                projectItem.SetBinding(ProjectItem.DeleteCommandParameterProperty, new Binding("."));
                projectItem.SetBinding(ProjectItem.EditCommandProperty, new Binding("BindingContext.EditProjectCommand", source: stackWorks));
                projectItem.SetBinding(ProjectItem.EditCommandParameterProperty, new Binding("."));
                projectItem.SetBinding(ProjectItem.TapCommandProperty, new Binding("BindingContext.TapProjectCommand", source: stackWorks));
                projectItem.SetBinding(ProjectItem.TapCommandParameterProperty, new Binding("."));
                projectItem.SetBinding(ProjectItem.ImageProjectTypeProperty, new Binding("Image"));
                projectItem.SetBinding(ProjectItem.DateStartStringProperty, new Binding("startDateInString"));
                projectItem.SetBinding(ProjectItem.DateEndStringProperty, new Binding("endDateInString"));
                projectItem.SetBinding(ProjectItem.DurationProperty, new Binding("Duration"));
                projectItem.SetBinding(ProjectItem.CustomerProperty, new Binding("myCustomerName"));
                projectItem.SetBinding(ProjectItem.ProjectProperty, new Binding("projectName"));
                projectItem.SetBinding(ProjectItem.AnimationProperty, new Binding("AnimationOnStart"));
                return projectItem;
            }
        }
    }
}
