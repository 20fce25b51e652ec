/*
 * Contract for an operation that maps input of type T to a weight result.
 */
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain;

namespace CYLATRO.WMS.Domain.Shipment.WeightCalculation.Calculator.Operations
{
  internal interface IOperation<in T, out TResult>
  {
    IWeightResult Invoke(T data);
  }
}
