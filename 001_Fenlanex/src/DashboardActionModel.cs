/*
 * Pairs a numeric id with an action's display name and action string.
 */
using System;
using Newtonsoft.Json;

namespace FenlaNex
{
    public class DashboardActionModel
    {
        public int Id { get; set; }

        public string ActionName { get; set; }

        public string Action { get; set; }
    }
}
