/*
 * Read-mostly view of a package, wrapped around an IPackageContainer through IModelWrapper. It
 * exposes keys, names, carton data, several weight values and shipping flags. Only dAnlageDatum,
 * kKartonArtikel, oVersand, ArtikelGewicht and AktivPaket have setters; every other member is
 * read-only through this interface.
 */
using System;
using System.Collections.Generic;
using cylatroDatabase.classes.cylatroDBClasses;
using CYLATRO.Mvvm.DataSource;
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages;
using CYLATRO.WMS.Domain.Types.Enums;

namespace CYLATRO.WMS.Domain;

public interface IPackageViewModel : IModelWrapper<IPackageContainer>
{

  int PaketKey
  {
    get;
  }
  int VersandartKey
  {
    get;
  }
  string Name
  {
    get;
  }
  string VersandartName
  {
    get;
  }
  DateTime dAnlageDatum
  {
    get;
    set;
  }
  string KartonArtNr
  {
    get;
  }
  int kKartonArtikel
  {
    get;
    set;
  }
  cylatroVersand oVersand
  {
    get;
    set;
  }
  string GewichtText
  {
    get;
  }

  decimal fGewicht
  {
    get;
  }

  decimal KartonagenGewicht
  {
    get;
  }

  decimal ArtikelGewicht
  {
    get;
    set;
  }

  /// <summary>
  /// Unlike the other weight members this one is nullable, so callers must handle a missing value.
  /// </summary>
  decimal? GesamtGewicht
  {
    get;
  }

  string KartonArtNrList
  {
    get;
  }
  bool AktivPaket
  {
    get;
    set;
  }

  IList<IKartonagenEntity> KartonagenList
  {
    get;
  }

  decimal ZusatzGewicht
  {
    get;
  }

  int Verwiegepflicht
  {
    get;
  }

  bool IsCylatroShipping
  {
    get;
  }

  bool IsAmazonPrime
  {
    get;
  }

  TrackingIdEingabePflicht TrackingIdEingabePflicht
  {
    get;
  }

  VersandSchnittstelle VersandSchnittstelle
  {
    get;
  }
}
