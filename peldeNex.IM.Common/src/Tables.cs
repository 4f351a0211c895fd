/*
 * Collects table names as public static string fields, each holding its own name as text, so
 * callers share one spelling.
 */
using System;

namespace peldeNex.IM.Common
{
    public static class Tables
    {
        /// <summary>
        /// These fields are not readonly or const, so an assignment anywhere changes the value
        /// every later reader sees.
        /// </summary>
        public static string UserDetail = "UserDetail";
        public static string Dict = "Dict";
        public static string WorkPlan = "WorkPlan";
        public static string Question = "Question";
        public static string ConsumeList = "ConsumeList";
        public static string Action = "Action";
        public static string Memorandum = "Memorandum";
        public static string Popedom = "Popedom";
        public static string Role = "Role";
    };
}
