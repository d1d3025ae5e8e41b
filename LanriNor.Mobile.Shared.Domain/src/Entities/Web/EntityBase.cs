/*
 * Gives entities an integer primary key marked, through data annotations, for the database to
 * generate on insert.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace LanriNor.Mobile.Shared.Domain.Entities.Web;

public abstract class EntityBase : Entity, IEntity
{
    [System.ComponentModel.DataAnnotations.Key]
    [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
    public int Id { get; set; }
}
