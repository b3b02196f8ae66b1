/*
 * Carries a list of test ids to handlers, as the compare event does with the selected tests.
 */
namespace Ralralin.UserControls
{
    using System;
    using System.Collections.Generic;

    public class TestsEventArgs : EventArgs
    {

        public List<int> TestsIds { get; private set; }

        public TestsEventArgs(List<int> testsIds)
        {
            TestsIds = testsIds;
        }
    }
}
