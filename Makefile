SOURCES = $(shell find src -name '*.cs')
DB = src/App_Data/EvreTix.db

all: src/bin/EvreTix.dll

src/bin/EvreTix.dll: $(SOURCES)
	mkdir -p src/bin
	mcs -target:library -out:$@ -r:System.Web.dll -r:System.Data.dll -r:System.Configuration.dll -r:Mono.Data.Sqlite.dll $(SOURCES)

$(DB):
	sqlite3 $@ < src/App_Data/EvreTix.sql

# http://127.0.0.1:8080/manage/Login.aspx until Ctrl-C
run: all $(DB)
	fastcgi-mono-server4 /applications=/:$(CURDIR)/src /socket=tcp:127.0.0.1:9000 & fcgi=$$!; \
	trap 'kill $$fcgi 2>/dev/null' EXIT INT TERM; \
	nginx -p $(CURDIR)/ -c nginx.conf

test: all
	bash tests/run.sh

.PHONY: all run test
