<?xml version="1.0" encoding="UTF-8"?>
<core:CityModel xmlns:core="http://www.opengis.net/citygml/2.0" xmlns:bldg="http://www.opengis.net/citygml/building/2.0" xmlns:tran="http://www.opengis.net/citygml/transportation/2.0" xmlns:gen="http://www.opengis.net/citygml/generics/2.0" xmlns:gml="http://www.opengis.net/gml" xmlns:xAL="urn:oasis:names:tc:ciq:xsdschema:xAL:2.0">
  <gml:name>Town</gml:name>
  <gml:boundedBy>
    <gml:Envelope srsName="EPSG:25832" srsDimension="3">
      <gml:lowerCorner>500000 5500000 0</gml:lowerCorner>
      <gml:upperCorner>500100.5 5500100 20</gml:upperCorner>
    </gml:Envelope>
  </gml:boundedBy>
  <core:cityObjectMember>
    <bldg:Building gml:id="B1">
      <gml:boundedBy>
        <gml:Envelope srsName="EPSG:25832" srsDimension="3">
          <gml:lowerCorner>500000 5500000 0</gml:lowerCorner>
          <gml:upperCorner>500010 5500010 10</gml:upperCorner>
        </gml:Envelope>
      </gml:boundedBy>
      <gen:stringAttribute name="Use"><gen:value>Office</gen:value></gen:stringAttribute>
      <gen:doubleAttribute name="Volume"><gen:value>1000.5</gen:value></gen:doubleAttribute>
      <bldg:roofType>1030</bldg:roofType>
      <bldg:measuredHeight uom="urn:adv:uom:m">10.5</bldg:measuredHeight>
      <bldg:storeysAboveGround>3</bldg:storeysAboveGround>
      <bldg:consistsOfBuildingPart>
        <bldg:BuildingPart gml:id="B1P1">
          <bldg:boundedBy>
            <bldg:RoofSurface gml:id="B1P1R">
              <bldg:lod2MultiSurface><gml:MultiSurface><gml:surfaceMember><gml:Polygon><gml:exterior><gml:LinearRing><gml:posList srsDimension="3">500000 5500000 12 500005 5500000 12 500005 5500005 12 500000 5500000 12</gml:posList></gml:LinearRing></gml:exterior></gml:Polygon></gml:surfaceMember></gml:MultiSurface></bldg:lod2MultiSurface>
            </bldg:RoofSurface>
          </bldg:boundedBy>
          <bldg:consistsOfBuildingPart>
            <bldg:BuildingPart gml:id="B1P1P1">
              <bldg:lod1Solid><gml:Solid><gml:exterior><gml:CompositeSurface><gml:surfaceMember><gml:Polygon><gml:exterior><gml:LinearRing><gml:posList srsDimension="3">500005 5500005 12 500008 5500005 12 500008 5500008 12 500005 5500005 12</gml:posList></gml:LinearRing></gml:exterior></gml:Polygon></gml:surfaceMember></gml:CompositeSurface></gml:exterior></gml:Solid></bldg:lod1Solid>
            </bldg:BuildingPart>
          </bldg:consistsOfBuildingPart>
        </bldg:BuildingPart>
      </bldg:consistsOfBuildingPart>
      <bldg:boundedBy>
        <bldg:WallSurface gml:id="B1W">
          <bldg:lod2MultiSurface><gml:MultiSurface><gml:surfaceMember><gml:Polygon><gml:exterior><gml:LinearRing><gml:posList srsDimension="3">500000 5500000 0 500010 5500000 0 500010 5500000 10 500000 5500000 10 500000 5500000 0</gml:posList></gml:LinearRing></gml:exterior></gml:Polygon></gml:surfaceMember></gml:MultiSurface></bldg:lod2MultiSurface>
        </bldg:WallSurface>
      </bldg:boundedBy>
      <bldg:boundedBy>
        <bldg:RoofSurface gml:id="B1R">
          <bldg:lod2MultiSurface><gml:MultiSurface><gml:surfaceMember><gml:Polygon><gml:exterior><gml:LinearRing><gml:posList srsDimension="3">500000 5500000 10 500010 5500000 10 500010 5500010 10 500000 5500010 10 500000 5500000 10</gml:posList></gml:LinearRing></gml:exterior></gml:Polygon></gml:surfaceMember></gml:MultiSurface></bldg:lod2MultiSurface>
        </bldg:RoofSurface>
      </bldg:boundedBy>
      <bldg:boundedBy>
        <bldg:GroundSurface gml:id="B1G">
          <bldg:lod2MultiSurface><gml:MultiSurface><gml:surfaceMember><gml:Polygon><gml:exterior><gml:LinearRing><gml:posList srsDimension="3">500000 5500000 0 500000 5500010 0 500010 5500010 0 500010 5500000 0 500000 5500000 0</gml:posList></gml:LinearRing></gml:exterior></gml:Polygon></gml:surfaceMember></gml:MultiSurface></bldg:lod2MultiSurface>
        </bldg:GroundSurface>
      </bldg:boundedBy>
      <bldg:lod1Solid><gml:Solid><gml:exterior><gml:CompositeSurface><gml:surfaceMember><gml:Polygon><gml:exterior><gml:LinearRing><gml:posList srsDimension="3">500000 5500000 10 500010 5500000 10 500010 5500010 10 500000 5500000 10</gml:posList></gml:LinearRing></gml:exterior></gml:Polygon></gml:surfaceMember></gml:CompositeSurface></gml:exterior></gml:Solid></bldg:lod1Solid>
      <bldg:address>
        <core:Address>
          <xAL:AddressDetails>
            <xAL:Country>
              <xAL:CountryNameCode>DE</xAL:CountryNameCode>
              <xAL:CountryName>Germany</xAL:CountryName>
              <xAL:Locality Type="Town">
                <xAL:LocalityName>Musterstadt</xAL:LocalityName>
                <xAL:Thoroughfare Type="Street">
                  <xAL:ThoroughfareNumber>7</xAL:ThoroughfareNumber>
                  <xAL:ThoroughfareName>Hauptstrasse</xAL:ThoroughfareName>
                </xAL:Thoroughfare>
                <xAL:PostalCode><xAL:PostalCodeNumber>12345</xAL:PostalCodeNumber></xAL:PostalCode>
              </xAL:Locality>
            </xAL:Country>
          </xAL:AddressDetails>
        </core:Address>
      </bldg:address>
    </bldg:Building>
  </core:cityObjectMember>
  <core:cityObjectMember>
    <bldg:Building gml:id="B2">
      <bldg:lod1Solid>
        <gml:Solid>
          <gml:exterior>
            <gml:CompositeSurface>
              <gml:surfaceMember><gml:Polygon><gml:exterior><gml:LinearRing><gml:posList srsDimension="3">500050 5500050 0 500060 5500050 0 500060 5500060 0 500050 5500050 0</gml:posList></gml:LinearRing></gml:exterior></gml:Polygon></gml:surfaceMember>
              <gml:surfaceMember><gml:Polygon><gml:exterior><gml:LinearRing><gml:posList srsDimension="3">500050 5500050 5 500060 5500050 5 500060 5500060 5 500050 5500050 5</gml:posList></gml:LinearRing></gml:exterior></gml:Polygon></gml:surfaceMember>
            </gml:CompositeSurface>
          </gml:exterior>
        </gml:Solid>
      </bldg:lod1Solid>
    </bldg:Building>
  </core:cityObjectMember>
  <core:cityObjectMember>
    <tran:Road gml:id="R1">
      <tran:trafficArea>
        <tran:TrafficArea gml:id="R1T">
          <tran:function>1000</tran:function>
          <tran:lod2MultiSurface><gml:MultiSurface><gml:surfaceMember><gml:Polygon><gml:exterior><gml:LinearRing><gml:posList srsDimension="3">
            500020.5 5500000 0
            500030 5500000  0
            500030 5500100 0
500020.5 5500000 0</gml:posList></gml:LinearRing></gml:exterior></gml:Polygon></gml:surfaceMember></gml:MultiSurface></tran:lod2MultiSurface>
        </tran:TrafficArea>
      </tran:trafficArea>
    </tran:Road>
  </core:cityObjectMember>
  <core:cityObjectMember>
    <tran:Track gml:id="T1">
      <tran:trafficArea>
        <tran:TrafficArea gml:id="T1T">
          <tran:surfaceMaterial>gravel</tran:surfaceMaterial>
          <tran:lod2MultiSurface><gml:MultiSurface><gml:surfaceMember><gml:Polygon><gml:exterior><gml:LinearRing><gml:posList srsDimension="3">500070 5500000 0 500075 5500000 0 500075 5500050 0 500070 5500000 0</gml:posList></gml:LinearRing></gml:exterior></gml:Polygon></gml:surfaceMember></gml:MultiSurface></tran:lod2MultiSurface>
        </tran:TrafficArea>
      </tran:trafficArea>
    </tran:Track>
  </core:cityObjectMember>
  <core:cityObjectMember>
    <tran:Square gml:id="S1"/>
  </core:cityObjectMember>
</core:CityModel>
