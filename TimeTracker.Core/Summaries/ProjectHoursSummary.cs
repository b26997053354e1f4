using TimeTracker.Data;
using Weltador.Uma.UI.Summaries;

namespace TimeTracker.Core.Summaries
{
    /// <summary>
    /// A row of the project-hours list: the project, the activity and, in the wide layout, the
    /// description of one project transaction.
    /// </summary>
    public class ProjectHoursSummary
    {
        public ProjectHoursSummary(ProjectTransactionRow projectTransaction)
        {
            ProjectTransaction = projectTransaction;
        }

        public ProjectTransactionRow ProjectTransaction { get; private set; }

        [SummaryField(1)]
        public string Project
        {
            get { return (ProjectTransaction.ProjectId + " " + ProjectTransaction.ProjectName).Trim(); }
        }

        [SummaryField(2)]
        public string Activity
        {
            get { return ProjectTransaction.Activity; }
        }

        [SummaryField(3, "Wide")]
        public string Description
        {
            get { return ProjectTransaction.Description; }
        }
    }
}
