/*
 * Plain mutable implementation of IWarenlagerPlatz holding a numeric key and a name that starts as
 * an empty string.
 */
using CYLATRO.WMS.Domain.Contracts.Arbeitsplatz;

namespace CYLATRO.WMS.Domain.Arbeitsplatz;

public class WarenlagerPlatzModel : IWarenlagerPlatz
{
  public int kWarenLagerPlatz
  {
    get;
    set;
  }

  public string Name { get; set; } = string.Empty;
}
