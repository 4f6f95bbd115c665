CREATE TABLE {Name} ({TableColumnDefinitions}, PRIMARY KEY ({TablePrimaryKeyColumns}))
