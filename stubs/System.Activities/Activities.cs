// Stand-in for the workflow runtime, System.Activities (Windows Workflow Foundation 4), which is
// neither in Mono nor served by NuGet. It holds only the types the plug-in's workflow steps use.
using System;

namespace System.Activities
{
    public abstract class Activity
    {
        public string DisplayName { get; set; }
    }

    public abstract class CodeActivity<TResult> : Activity
    {
        protected abstract TResult Execute(CodeActivityContext context);
    }

    public sealed class CodeActivityContext { }

    public sealed class InArgument<T>
    {
        private readonly T _value;

        public InArgument() { }
        public InArgument(T value) { _value = value; }

        public T Get(CodeActivityContext context) => _value;
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RequiredArgumentAttribute : Attribute { }
}
