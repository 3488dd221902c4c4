CREATE TABLE [dbo].[Document](
	[protocol_id] int NOT NULL,
	[url] nvarchar(1000) NOT NULL,
	[xml] xml NOT NULL
);
