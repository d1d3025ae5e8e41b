/*
 * Holds the values to create or update a ToolDuplo record, filled from JSON through the marked
 * constructor and afterwards changeable through public setters.
 */
using System.Text.Json.Serialization;

namespace LanriNor.Mobile.Service.Application.Dtos.Process
{
    public class CreateOrUpdateToolDuploDto
    {
        /// <summary>
        /// System.Text.Json binds JSON properties to these parameters by name, and parameters that
        /// have defaults take them when their property is absent from the JSON.
        /// </summary>
        [JsonConstructor]
        public CreateOrUpdateToolDuploDto(
            int id,
            int toolNr,
            int duploNr,
            int t,
            float toolLife,
            string? how = null,
            string? uniqueText = null,
            int? defPlace = null,
            int? curPlace = null,
            int? curLoc = null)
        {
            Id = id;
            ToolNr = toolNr;
            DuploNr = duploNr;
            T = t;
            ToolLife = toolLife;
            How = how;
            UniqueText = uniqueText;
            DefPlace = defPlace;
            CurPlace = curPlace;
            CurLoc = curLoc;
        }

        public int Id { get; set; }
        public int ToolNr { get; set; }
        public int DuploNr { get; set; }
        public int T { get; set; }
        public float ToolLife { get; set; }
        public string? How { get; set; }
        public string? UniqueText { get; set; }
        public int? DefPlace { get; set; }
        public int? CurPlace { get; set; }
        public int? CurLoc { get; set; }
    }
}
