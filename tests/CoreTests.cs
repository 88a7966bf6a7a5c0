using System;
using System.Threading;
using GCore;
using UnityEngine;
using Xunit;

public class CoreTests
{
    [Fact]
    public void TimeComparisonsReadTheSameWithTheNumberOnEitherSide()
    {
        TimeAbs abs = new TimeAbs(2f);
        TimeRel rel = new TimeRel(2f);
        long micros = 1000000;
        Assert.True(micros < abs && micros <= abs && !(micros > abs) && !(micros >= abs));
        Assert.True(micros < rel && micros <= rel && !(micros > rel) && !(micros >= rel));
        Assert.True(3f > abs && 3f >= abs && !(3f < abs) && !(3f <= abs));
        Assert.True(3f > rel && 3f >= rel && !(3f < rel) && !(3f <= rel));
    }

    [Fact]
    public void NegativeNumbersGetSeparatorsBetweenDigitsOnly()
    {
        Assert.Equal("-123", GameUtil.NumberProcess(-123));
        Assert.Equal("-123,456", GameUtil.NumberProcess(-123456));
        Assert.Equal("-1,234", GameUtil.NumberProcess(-1234));
        Assert.Equal("1,234,567", GameUtil.NumberProcess(1234567));
    }
}
