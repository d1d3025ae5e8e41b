/*
 * Defines the ordered step values a job passes through for each job type and checks step
 * transitions against them. A transition is legal only when the next step is the immediate
 * successor of the current step in that type's list. The last step has no successor, so no
 * transition from it is legal.
 */
namespace LanriNor.Mobile.Shared.Domain.Models;

public static class JobSteps
{
    public static readonly IReadOnlyDictionary<JtNrTypes, int[]> Steps;

    public const int ApprovedPoint = 20;
    public const int StartWorkingPoint = 50;
    public const int FinishedWorkingPoint = 80;

    static JobSteps()
    {
        var dict = new Dictionary<JtNrTypes, int[]>();
        // The lists must stay ascending and free of duplicates, because lookups use the first
        // match of a step.
        dict.Add(JtNrTypes.Easy, [0, 10, StartWorkingPoint, 70, FinishedWorkingPoint]);
		dict.Add(JtNrTypes.Brutto, [0, 10, 30, 40, StartWorkingPoint, 60, 70, FinishedWorkingPoint]);
		dict.Add(JtNrTypes.Netto, [0, 10, 30, 40, StartWorkingPoint, 60, 70, FinishedWorkingPoint]);
        dict.Add(JtNrTypes.Full, [0, 10, ApprovedPoint, 30, 40, StartWorkingPoint, 60, 70, FinishedWorkingPoint]);
		dict.Add(JtNrTypes.ToolSite, [0, 10, 40, 60, 70, FinishedWorkingPoint]);

		Steps = new System.Collections.ObjectModel.ReadOnlyDictionary<JtNrTypes, int[]>(dict);
    }

    /// <summary>
    /// Returns the step that follows step, or -1 when step is the last one or is not in the list.
    /// For example, Easy with 10 gives 50, and Easy with 80 gives -1. A jobType without an entry
    /// throws KeyNotFoundException.
    /// </summary>
    public static int GetNextSteps(short jobType, int step)
    {
        var type = (JtNrTypes)jobType;
        var steps = Steps[type].ToList();
        // The Contains check is needed because IndexOf returns -1 for a missing step, which would
        // otherwise pass the last-index test and read steps[0].
        if (steps.IndexOf(step) != steps.Count - 1 && steps.Contains(step))
        {
            return steps[steps.IndexOf(step) + 1];
        }
        return -1;
    }

    /// <summary>
    /// Example: for Full, going from 10 to 20 is legal, but going from 10 to 30 skips ApprovedPoint
    /// and returns false.
    /// </summary>
    public static bool IsLegal(short jobType, int step, int nextStep)
    {
        var type = (JtNrTypes)jobType;
        if(!Steps[type].ToList().Contains(nextStep))
        {
            return false;
        }
        if(nextStep == GetNextSteps(jobType, step))
        {
            return true;
        }
        return false;
    }
}
