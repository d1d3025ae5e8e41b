/*
 * Empty abstract root of the entity hierarchy; it declares no members.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities;

public abstract class Entity
{
    protected Entity()
    {
    }
}
