/*
 * Defines an obsolete machining evaluation contract. A request describing the tool, machine,
 * material, cutting geometry and operation kind goes over IPC, and the reply is either an
 * EvaluationResponse or a string error. The response carries Ae and Ap again, alongside F, S and
 * Coolant values.
 */
using System;
using LanriNor.Mobile.Shared;

namespace LanriNor.Mobile.Service.Ipc.Interfaces
{
    /// <summary>
    /// Each member has an explicit integer, so reordering the members does not change the number
    /// that any member stands for.
    /// </summary>
    [Obsolete("Belongs to Old F#")]
    public enum OperationType
    {
        Milling = 0,
        Drill = 1,
        Reaming = 2,
        Facemill = 3,
        Threading = 4,
        Boring = 5
    }

    [Obsolete("Belongs to Old F#")]
    public class EvaluationRequest
    {
        public long ToolNr { get; set; }
        public long MachineNr { get; set; }
        public long MaterialNr { get; set; }
        public string MaterialName { get; set; }
        public long MatClassNr { get; set; }
        public string MatClassName { get; set; }
        public float DiaD { get; set; }
        public float DrillLength { get; set; } // L[mm]
        public int NoOfCuttingEdges { get; set; } // zL
        public int Pitch { get; set; } // z
        public float Ae { get; set; }
        public float Ap { get; set; }
        public OperationType OperationType { get; set; }
    }

    [Obsolete("Belongs to Old F#")]
    public class EvaluationResponse
    {
        public float Ae { get; set; }
        public float Ap { get; set; }
        public float F { get; set; }
        public int S { get; set; }
        public int Coolant { get; set; }
    }

    [Obsolete("Belongs to Old F#")]
    public interface IOperationEvaluationService
    {
        [Obsolete("Belongs to Old F#")]
        Result<EvaluationResponse, string> Evaluate(EvaluationRequest request);
    }
}
