/*
 * Adds the current managed thread id to each Serilog event as ThreadId, keeping any ThreadId the
 * event already has.
 */
using Serilog.Core;
using Serilog.Events;

namespace LanriNor.Mobile.Service.API.Extensions
{
    public class ThreadIdEnricher : ILogEventEnricher
    {
        public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
        {
            logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty("ThreadId", Environment.CurrentManagedThreadId));
        }
    }
}
