/*
 * Declares two bool checks, OneOf and AllOf, each taking any number of WtRight values.
 */
using LanriNor.Mobile.Shared.Domain.Models;

namespace LanriNor.Mobile.Client.Application.Features;

public interface IApplicationSecurity
{
    bool OneOf(params WtRight[] rights);

    bool AllOf(params WtRight[] rights);
}
