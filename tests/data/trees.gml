<?xml version="1.0" encoding="utf-8" ?>
<ogr:FeatureCollection xmlns:ogr="http://ogr.maptools.org/" xmlns:gml="http://www.opengis.net/gml">
  <gml:featureMember>
    <ogr:trees fid="trees.0">
      <ogr:geometryProperty><gml:Point><gml:coordinates>100,200</gml:coordinates></gml:Point></ogr:geometryProperty>
      <ogr:species>Oak</ogr:species>
      <ogr:height>12.5</ogr:height>
    </ogr:trees>
  </gml:featureMember>
  <gml:featureMember>
    <ogr:trees fid="trees.1">
      <ogr:geometryProperty><gml:Point><gml:coordinates>110,210</gml:coordinates></gml:Point></ogr:geometryProperty>
      <ogr:species>Beech</ogr:species>
      <ogr:height>20</ogr:height>
    </ogr:trees>
  </gml:featureMember>
</ogr:FeatureCollection>
