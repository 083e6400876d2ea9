/*
 * Declares a contract for any type that yields a sequence of TestItem values.
 */
using System.Collections;
using System.Collections.Generic;

public interface ITestProvider
{
    IEnumerable<TestItem> GetValues();
}
