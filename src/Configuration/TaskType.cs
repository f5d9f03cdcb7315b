namespace Melmedex.Rom.Interop.Configuration
{
/// <summary> TaskType defines what type a running Task is</summary>
public enum TaskType
{
   ///<summary> Used if we don't know what type of task we have</summary>
  UNKNOWN_TASK_TYPE = 0,
  ///<summary> DOE_PRODUCTION defines a task that runs all the design points defined in the DOE file of the Project</summary>
  DOE_PRODUCTION = 1,
  ///<summary> PROJECT_PRODUCTION defines a task that runs all the design points defined in the DOE file of the Project compute the Post-Processing and prepare the Product download</summary>
  PROJECT_PRODUCTION = 2
}
}
