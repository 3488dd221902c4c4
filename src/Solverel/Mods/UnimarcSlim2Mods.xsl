<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:m="http://www.loc.gov/MARC21/slim" xmlns="http://www.loc.gov/mods/v3" exclude-result-prefixes="m">
	<xsl:template match="m:record">
		<mods>
			<titleInfo><title><xsl:value-of select="m:datafield[@tag=200]/m:subfield[@code='a']"/></title></titleInfo>
			<xsl:for-each select="m:datafield[@tag=700 or @tag=701]">
				<name type="personal"><namePart><xsl:value-of select="m:subfield[@code='a']"/>, <xsl:value-of select="m:subfield[@code='b']"/></namePart></name>
			</xsl:for-each>
			<originInfo><dateIssued><xsl:value-of select="m:datafield[@tag=210]/m:subfield[@code='d']"/></dateIssued></originInfo>
			<xsl:for-each select="m:datafield[@tag=300]">
				<note><xsl:value-of select="m:subfield[@code='a']"/></note>
			</xsl:for-each>
		</mods>
	</xsl:template>
</xsl:stylesheet>
