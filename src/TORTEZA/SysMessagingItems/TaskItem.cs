using System;
using System.Collections;
using System.Collections.Generic;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>A task.</summary>
    [Serializable]
    public class TaskItem : GenericMessageItem
    {
        public GenericItemID Task_ID { get; set; }
        public Recurrence ObjectRecurrence { get; set; }
        public Status Status { get; set; }
        public string Owner { get; set; }
        public string RecurrenceState { get; set; }
        public string TaskHistory { get; set; }
        public string TaskMode { get; set; }
        public string TaskState { get; set; }
        public string Ownership { get; set; }
        public string Priority { get; set; }
        public string Flags { get; set; }
        public bool Complete { get; set; }
        public bool IsRecurring { get; set; }
        public bool ReminderSet { get; set; }
        public bool TeamTask { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime DateCompleted { get; set; }
        public DateTime CommonStart { get; set; }
        public DateTime ReminderTime { get; set; }
        public int ActualWork { get; set; }
        public int TotalWork { get; set; }
        public int PercentComplete { get; set; }
        public int Ordinal { get; set; }
        public int DelegationState { get; set; }
        public int RecurrenceType { get; set; }
        public int ReminderMinutesBeforeStart { get; set; }
        public string RecurrenceString { get; set; }

        public TaskItem()
        {
            m_objIPMClassType = IPMClassType.Task;
            IPMClass = "IPM.Task";
        }
    }
}
