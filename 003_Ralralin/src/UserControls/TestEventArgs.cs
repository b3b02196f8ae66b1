/*
 * Carries one test event to its handlers: the kind of event plus either the targeted test or the
 * patient on test, as each constructor fills only one of the two.
 */
namespace Ralralin.UserControls
{
    using System;
    using DB;

    public class TestEventArgs : EventArgs
    {
        /// <summary>
        /// test defaults to null, so the kind alone can be sent.
        /// </summary>
        public TestEventArgs(TestEventKinds testEvent, Test test = null)
        {
            TestEventKind = testEvent;
            TestTargeted = test;
        }

        public TestEventArgs(TestEventKinds testEvent, Patient patientOnTest)
        {
            TestEventKind = testEvent;
            PatientOnTest = patientOnTest;
        }

        public TestEventKinds TestEventKind { get; set; }

        public bool EventProcessed { get; set; }

        public Test TestTargeted { get; }

        public Patient PatientOnTest { get; }
    }


}
