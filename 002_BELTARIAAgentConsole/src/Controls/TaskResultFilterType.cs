/*
 * Lists the task result filters; the values start at 1, so zero matches no filter.
 */
using System;

namespace BELTARIA.Agent.Console.Controls
{
    public enum TaskResultFilterType
    {
        All = 1, ToBeConfirmed, Outbox, Rejected, Uploaded
    };
 }
