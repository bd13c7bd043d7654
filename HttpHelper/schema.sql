-- Tables SqlHelper reads and writes; plain enough for both SQL Server and SQLite (the stand-in in stubs/SqlServer).
create table T_GuangGao (Id int primary key, Title nvarchar(100), Url nvarchar(500), ImageUrl nvarchar(500));
create table T_Version (Version nvarchar(50), UpdateTime datetime);
create table T_Message (Content nvarchar(2000), AddTime nvarchar(20), IP nvarchar(50));
create table T_User (OpenTime nvarchar(20), IP nvarchar(50));
