/*
 * Captures an element asynchronously and returns a byte array paired with two integers.
 */
using System;
using System.Threading.Tasks;


namespace CYLATRO.WMS.MobileApp.Service;

public interface IScreenshotService
{
    Task<Tuple<byte[], int, int>> CaptureAsync(object element);
}
