/*
 * Turns a backslash-separated command string from a button or menu into a concrete Action
 * subclass, and holds the context that subclass reads when its Execute runs. Create parses the
 * context from the whole string and picks a category by the first segment. It then hands the
 * second segment to a per-category factory, which matches it to one action class or throws
 * ArgumentException. Callers build actions through Create and then call Execute; the context is
 * fixed at construction.
 */
using System;
using BELTARIA.Agent.Common.Entities;

namespace BELTARIA.Agent.Console
{
  /// <summary>
  /// Action is the actions triggered by controls like button and menu.
  /// Input is mainly from the context object.
  /// </summary>
  internal abstract class Action
  {
    /// <summary>
    /// Set only by the constructor and exposed read-only through Context.
    /// </summary>
    private ActionContext context;
    /// <summary>
    /// Left for subclasses to store an outcome; nothing in this class reads it.
    /// </summary>
    protected object returnValue;

    public abstract void Execute();

    public ActionContext Context
    {
      get { return context; }
    }

    /// <summary>
    /// Builds an action from a string such as "TaskAction\Approve": the first segment picks the
    /// category and the second picks the action, so that example yields ApproveTaskAction. Segments
    /// after the second only reach the context. A string with no backslash fails at words[1] with
    /// IndexOutOfRangeException unless its category is Configuration, which ignores the second
    /// segment.
    /// </summary>
    public static Action Create(string parameters)
    {
      ActionContext actionContext = ActionContext.Create(parameters);
      string[] words = parameters.Split('\\');

      // Category names are matched case-sensitively, and each "-Menu" form goes to the same
      // factory as its plain name.
      switch (words[0])
      {
        case "System":
          return CreateSystemAction(words[1], actionContext);
        case "TaskAction":
          return CreateTaskAction(words[1], actionContext);
        case "ResultAction":
          return CreateResultAction(words[1], actionContext);
        case "Tasks":
        case "Tasks-Menu":
          return CreateTaskFilterAction(words[1], actionContext);
        case "Results":
        case "Results-Menu":
          return CreateResultFilterAction(words[1], actionContext);
        case "View":
          // Drops the leading "View" segment and dispatches on the rest, so "View\System\Exit"
          // acts as "System\Exit". The recursive call parses its own context from the shortened
          // string.
          return Action.Create(parameters.Substring(parameters.IndexOf('\\') + 1));
        case "Configuration":
        case "Configuration-Menu":
          return new ConfigAction(actionContext);
        case "Help":
          return CreateHelpAction(words[1], actionContext);
        default:
          throw new ArgumentException("Invalid Action, parameters:" + parameters);
      }
    }

    private static Action CreateHelpAction(string parameters, ActionContext context)
    {
      switch (parameters)
      {
        case "Help":
          return new OnlineHelpAction(context);
        case "About":
          return new HelpAboutAction(context);
        default:
          break;
      }
      throw new ArgumentException("Invalid HelpAction, parameters:" + parameters);
    }

    private static Action CreateResultAction(string parameters, ActionContext context)
    {
      switch (parameters)
      {
        case "Confirm":
          return new ConfirmResultAction(context);
        case "ConfirmAll":
          return new ConfirmAllResultsAction(context);
        case "Upload":
          return new UploadResultAction(context);
        case "UploadAll":
          return new UploadAllResultsAction(context);
        case "View":
          return new OpenResultAction(context);
        case "Reject":
          return new RejectResultAction(context);
        default:
          break;
      }
      throw new ArgumentException("Invalid ResultAction, parameters:" + parameters);
    }

    private static Action CreateSystemAction(string parameters, ActionContext context)
    {
      switch (parameters)
      {
        case "Retrieve":
          return new RetrieveTaskAction(context);
        case "Import":
          return new ImportTaskAction(context);
        case "Upload":
          // The system-level Upload gives the same UploadAllResultsAction as
          // ResultAction\UploadAll.
          return new UploadAllResultsAction(context);
        case "Exit":
          return new FormCloseAction(context);
        case "OpenConsole":
          return new OpenConsoleAction(context);
        case "Logout":
          return new LogoutAction(context);
        default:
          break;
      }
      throw new ArgumentException("Invalid SystemAction, parameters:" + parameters);
    }

    private static Action CreateTaskAction(string parameters, ActionContext context)
    {
      switch (parameters)
      {
        case "Approve":
          return new ApproveTaskAction(context);
        case "Reject":
          return new RejectTaskAction(context);
        case "Activate":
          return new ActivateTaskAction(context);
        case "Deactivate":
          return new DeactivateTaskAction(context);
        case "Config":
          return new OpenTaskDetailAction(context);
        case "Uninstall":
          return new UninstallTaskAction(context);
        case "Execute":
          return new ExecuteTaskAction(context);
        default:
          break;
      }
      throw new ArgumentException("Invalid TaskAction, parameters:" + parameters);
    }

    /// <summary>
    /// Chooses between two filter actions by which enum the segment names. A TaskStatus member
    /// gives FilterTaskByStatusAction. Otherwise the ArgumentException from the first parse is
    /// swallowed and the segment is tried as a TaskCategory. A segment that fits neither lets the
    /// second parse's ArgumentException reach the caller. Enum.Parse is case-sensitive here and
    /// accepts numeric strings, which always succeed as TaskStatus.
    /// </summary>
    private static Action CreateTaskFilterAction(string parameters, ActionContext context)
    {
      try
      {
        TaskStatus status;
        status = (TaskStatus)Enum.Parse(typeof(TaskStatus), parameters);
        return new FilterTaskByStatusAction(context);
      }
      catch (ArgumentException)
      { }
      // If parameters is not applicable for TaskStatus, it must be in TaskCategory
      TaskCategory category;
      category = (TaskCategory)Enum.Parse(typeof(TaskCategory), parameters);
      return new FilterTaskByCategoryAction(context);
    }

    /// <summary>
    /// Any segment yields FilterResultAction; the segment itself is not checked here.
    /// </summary>
    private static Action CreateResultFilterAction(string parameters, ActionContext context)
    {
      return new FilterResultAction(context);
    }

    public Action(ActionContext context)
    {
      this.context = context;
    }
  }
}
